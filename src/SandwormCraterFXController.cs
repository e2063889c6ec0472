/*
 * Sandworm crater effect. It copies the owner's position and scale, plays the "all" state, then
 * returns the object to the pool after seven seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SandwormCraterFXController : AbilityVFXController {

	/// <summary>
	/// One WaitForSeconds is built in Awake and reused by every CleanUp.
	/// </summary>
	private WaitForSeconds ms7000;
	private float duration = 7f;



	private void Awake () {
		anim = GetComponentInChildren<Animator> ();
		ms7000 = new WaitForSeconds (duration);
		ToggleAnimator (false);
	}

	public override void Init (UnitController owner, List<UnitController> targetList, UnitAbility unitAbility) {
		transform.position = owner.transform.position;
		// The rotation is reset to identity, so the crater does not inherit the owner's facing.
		transform.rotation = Quaternion.identity;
		transform.localScale = owner.transform.localScale;
		ToggleAnimator (true);
		anim.Play ("all");
		StartCoroutine (CleanUp ());
	}

	IEnumerator CleanUp () {
		yield return ms7000;
		ToggleAnimator (false);
		// Resetting before returning to the pool leaves the object clean for its next Init.
		ResetPoolable ();
		ReturnToPool ();
	}



}
