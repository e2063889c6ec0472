/*
 * Plays a configurable animator state, then hides the animator after length seconds; it ignores
 * hasTriggered, so it can run again.
 */
using UnityEngine;
using System.Collections;

public class IslandMecanimVisual : GenericEnvironmentVisual {
	
	private Animator anim;

	[SerializeField] private string stateToPlay = "impact";
	[SerializeField] private float length = 1f;

	void Awake(){
		// Cached in Awake, before Start hides it, because GetComponentInChildren skips inactive
		// objects by default.
		anim = GetComponentInChildren<Animator>();
	}
	void Start () {
		ToggleAnimator(false);
	}
	
	void ToggleAnimator(bool toggle){
		if (anim) {
			anim.enabled = toggle;
			anim.gameObject.SetActive(toggle);
		}
	}

	public override void Activate () {
		ToggleAnimator(true);
		anim.Play(stateToPlay);
		StartCoroutine(WaitAndDeactivate(length));
	}

	IEnumerator WaitAndDeactivate(float delay){
		yield return new WaitForSeconds(delay);
		Deactivate();
	}

	public override void Deactivate () {
		ToggleAnimator(false);
	}
}
