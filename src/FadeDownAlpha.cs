/*
 * Fades this object's material _Alpha float to zero over a set duration with a Go tween, then
 * disables the renderer.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class FadeDownAlpha : MonoBehaviour {

	private Renderer rend;
	[SerializeField] private float duration = 2f;

	private void Awake () {
		rend = GetComponent<Renderer> ();
	}

	public void FadeDown () {
		// Renderer.material is this renderer's own material instance, so the fade does not touch
		// other objects that share the material.
		Go.to (rend.material, duration, new GoTweenConfig ().materialFloat (0f, "_Alpha", false).onComplete (
			(s) => { 
				DisableRenderer (); }));
	}
	private void DisableRenderer () {
		rend.enabled = false;
	}
}
