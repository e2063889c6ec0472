/*
 * Test harness for growing neck bones: each Space press crossfades to attack, plays the current
 * neck's particles after playParticlesAfterSeconds, grows a bone at 0.75 seconds, then fades back
 * to idle. Start shrinks every bone and caches one particle system per bone, while idx and
 * headCount carry over between presses.
 */
using UnityEngine;
using System.Collections;

public class DevHydraTest : MonoBehaviour
{
	private BoneLocatorScript[] neckBones;
	private ParticleSystem[] particles;
	[SerializeField] private int idx = 0;
	[SerializeField] private int headCount = 1;
	private Vector3 minScale = Vector3.one * 0.0001f;
	[SerializeField] private float scaleDuration = 1f;
	[SerializeField] private GoEaseType easingType = GoEaseType.BounceOut;
	[SerializeField] private float playParticlesAfterSeconds = 0.4f;

	private void Start()
	{
		neckBones = GetComponentsInChildren<BoneLocatorScript>();
		particles = new ParticleSystem[neckBones.Length];

		for(int i=0; i<neckBones.Length; i++)
		{
			neckBones[i].transform.localScale = minScale;
			particles[i] = neckBones[i].GetComponentInChildren<ParticleSystem>();
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			StartCoroutine(DoTheWholeThing());
		}
	}

	private IEnumerator DoTheWholeThing()
	{
		// Traced from the start values: the first press raises headCount to 2 and grows bone 0.
		// The second press folds idx 1 back to 0 and raises headCount to 3, so Reset shrinks
		// everything and sets headCount back to 1.
		if(idx == 1)
		{
			idx = 0;
		}

		GetComponentInChildren<Animation>().CrossFade("attack", 0.1f);

		yield return new WaitForSeconds(playParticlesAfterSeconds);
		headCount++;
		if(particles[idx])
			particles[idx].Play();

		yield return new WaitForSeconds(0.75f - playParticlesAfterSeconds);
		OnTargetUnitKilled(idx);

		++idx;

		GetComponentInChildren<Animation>().CrossFade("idle", 0.3f);
	}

	private void Reset()
	{
		for(int i=0; i<neckBones.Length; i++)
		{
			if(particles[i])
				particles[i].Stop();
			neckBones[i].transform.localScale = minScale;
		}
		headCount = 1;
	}

	public void OnTargetUnitKilled(int idx)
	{
	    if (headCount < 3)
	    {
	        ScaleNeckBoneUp(playParticlesAfterSeconds, idx);
	    }
	    else
	    {
	        Reset();
	    }
	}
	private void ScaleNeckBoneUp(float delay, int idx)
	{
		Go.to(neckBones[idx].transform, scaleDuration, new GoTweenConfig().scale(Vector3.one).setEaseType(easingType));
	}
}
