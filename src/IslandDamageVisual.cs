/*
 * Reveals every child renderer with a curve-driven _Threshold sweep, each after a random .1 to .3
 * second delay, and plays the child particle system when each sweep ends. Awake copies materials
 * and hides everything.
 */
using UnityEngine;
using System.Collections;

public class IslandDamageVisual : GenericEnvironmentVisual {

	[SerializeField] private Renderer[] rends;
	[SerializeField] private AnimationCurve curve;

	private ParticleSystem ps;

	void Awake()
	{
		ps = GetComponentInChildren<ParticleSystem>();
		// Replaces the serialized array with all child renderers, particle renderers included.
		rends = GetComponentsInChildren<Renderer>();

		CacheMaterials();

		Deactivate();
	}

	void CacheMaterials()
	{
		for(int i = 0; i < rends.Length; i++)
		{
			Material mat = new Material(rends[i].material);
			mat.name = rends[i].material.name + "_RuntimeMat";
			rends[i].sharedMaterial = mat;
		}
	}

	public override void Activate()
	{
		for (int i = 0; i < rends.Length; i++)
			StartCoroutine( CoShow( rends[i] ) );
	}

	IEnumerator CoShow(Renderer renderer){

		yield return new WaitForSeconds(Random.Range(.1f, .3f));

		renderer.enabled = true;

		float t = 1f;
		float duration = 1.0f;
		float clip = renderer.sharedMaterial.GetFloat("_Threshold");

		while(t > 0f)
		{
			clip = curve.Evaluate(t);
			renderer.sharedMaterial.SetFloat("_Threshold", clip);
			t -= Time.deltaTime/duration;
			yield return null;
		}

		// Each finished sweep calls Play on the same particle system.
		if (ps)
			ps.Play();
		
	}

	public override void Deactivate()
	{
		for (int i = 0; i < rends.Length; i++)
			rends[i].enabled = false;
	}
}
