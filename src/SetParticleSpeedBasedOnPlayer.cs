using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class SetParticleSpeedBasedOnPlayer : MonoBehaviour {

	// Used to flip the particles based on player
	void Start () {
		// Waits 1s, presumably for the island's flipped scale to be set first; the parent island
		// is then read.
		Invoke ("DelayedStart", 1.0f);
	}
	void DelayedStart () {
		// Get the parent island
		IslandModelController island = GetComponentInParent<IslandModelController>();
		// Get the particle system
		ParticleSystem ps = GetComponent<ParticleSystem>();

		// A negative x scale mirrors the island, so the speed is inverted to match its direction.
		if (island.transform.localScale.x < 0)
			ps.startSpeed *= -1;
	}
}
