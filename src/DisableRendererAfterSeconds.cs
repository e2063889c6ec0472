/*
 * Hides this object's first child renderer a fixed time after the game-start event, optionally
 * unloading its main texture and destroying its material instance first.
 */
using UnityEngine;

public class DisableRendererAfterSeconds : MonoBehaviour {
	public float lifeTime = 10f;
	public bool releaseMaterial = false;
	private Renderer renderer;

	void OnEnable () {
		// Subscribed only while enabled, so a disabled object is not timed by a start event.
		InGameEvents.OnGameStarted += Begin;
	}

	void OnDisable () {
		InGameEvents.OnGameStarted -= Begin;
	}

	void Begin () {
		renderer = GetComponentInChildren<Renderer> ();
		// Invoke calls Disable by name, so renaming Disable stops the timer without any compile
		// error.
		Invoke ("Disable", lifeTime);
	}

	void Disable () {
		if (releaseMaterial) {
			Resources.UnloadAsset (renderer.material.mainTexture);
			renderer.material.mainTexture = null;
			Destroy (renderer.material);
		}
		renderer.enabled = false;
	}
}
