/*
 * Plays every child particle system on the first Activate and stops them on Deactivate; ps is
 * filled in Start.
 */
using UnityEngine;

public class IslandSmokeVisual : GenericEnvironmentVisual {
	
	private ParticleSystem[] ps;

	void Start()
	{
		ps = GetComponentsInChildren<ParticleSystem>();
	}

	public override void Activate()
	{
		if (hasTriggered) return;
		hasTriggered = true;

		for (int i = 0; i < ps.Length; i++)
			ps[i].Play();
	}

	public override void Deactivate ()
	{
		for (int i = 0; i < ps.Length; i++)
			ps[i].Stop();
	}
}
