/*
 * Reveals crack renderers a single time. Awake gathers the non-particle child renderers, gives
 * each its own material copy and hides them. Init may drop renderers by index and rebuild the
 * matching particle list. Activate shakes the camera and starts one coroutine per remaining
 * renderer, which after a random delay shows it, plays its particle system and drives _Threshold
 * along a curve.
 */
using UnityEngine;
using System.Collections.Generic;

public class IslandCracksVisual : GenericEnvironmentVisual {

	[SerializeField] private AnimationCurve crackPropagationCurve;

	private List<Renderer> rends = new List<Renderer>();
	private List<ParticleSystem> particles = new List<ParticleSystem>();

	void Awake () {

		Renderer[] crackRends = GetComponentsInChildren<Renderer>();
		
		for(int i = 0; i < crackRends.Length; i++)
			if( !(crackRends[i] is ParticleSystemRenderer) )
				rends.Add(crackRends[i]);

		for(int i = 0; i < rends.Count; i++)
			particles.Add(rends[i].GetComponent<ParticleSystem>());

		CacheMaterials();

		Deactivate();
	}

	void CacheMaterials()
	{
		for(int i = 0; i < rends.Count; i++)
		{
			// A per-renderer copy keeps each crack's _Threshold animation separate.
			Material mat = new Material(rends[i].material);
			mat.name = rends[i].material.name + "_RuntimeMat";
			rends[i].sharedMaterial = mat;
		}
	}

	public void Init(int[] indices)
	{
		List<Renderer> hideRenderers = new List<Renderer>();
		// Indices refer to rends as it stands before removal, so every renderer is looked up first
		// and only then removed.
		for(int i = 0; i < indices.Length; i++)
			hideRenderers.Add(rends[indices[i]]);

		for(int i = 0; i < hideRenderers.Count; i++)
		{
			hideRenderers[i].enabled = false;
			rends.Remove(hideRenderers[i]);
		}

		// Removal shifts positions in rends, so particles is rebuilt to keep the two lists aligned
		// for CoShow.
		particles.Clear();
		for(int i = 0; i < rends.Count; i++)
			particles.Add(rends[i].GetComponent<ParticleSystem>());
	}

	public override void Activate()
	{
		if (hasTriggered) return;
		hasTriggered = true;

		//Global screen shake
		Singleton<InGameCameraController>.instance.Shake(.1f,.4f,0f);

		for (int i = 0; i < rends.Count; i++)
			StartCoroutine( CoShow(i) );
		
	}

	System.Collections.IEnumerator CoShow(int idx)
	{
		yield return new WaitForSeconds(Random.Range(.1f, .3f));

		Renderer rend = rends[idx];
		rend.enabled = true;

		float t = 1f;
		float duration = 1.0f;
		float clip = rend.material.GetFloat("_Threshold");

		if (particles.Count > 0 && particles[idx] != null)
			particles[idx].Play();

		// t falls from 1 to 0 over duration seconds, so the curve is read backwards; at 60 fps it
		// takes about 60 frames.
		while(t > 0f)
		{
			clip = crackPropagationCurve.Evaluate(t);
			rend.material.SetFloat("_Threshold", clip);
			t -= Time.deltaTime / duration;
			yield return null;
		}
	}

	public override void Deactivate()
	{
		for (int i = 0; i < rends.Count; i++)
			rends[i].enabled = false;
	}
}
