/*
 * Vampire impact effect on a unit. It attaches to the owner's transform at zero local offset and
 * runs its animator. The single-argument Init also plays the impact state and returns the object
 * to the pool after four seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXVampireTarget :AbilityVFXController {

	private void Test () {
		ToggleAnimator (true);
		anim.Play(Singleton<SpellManager>.instance.hashimpact, 0);
	}

	public void Init (UnitController owner) {
		ToggleAnimator (true);
		// Parenting to the owner makes the effect follow the unit while it plays.
		transform.parent = owner.GetTransform ();
		transform.localPosition = Vector3.zero;
		anim.Play(Singleton<SpellManager>.instance.hashimpact, 0);
		StartCoroutine (CleanUp ());
	}

	public override void Init (UnitController owner, List<UnitController> targetList, UnitAbility unitAbility) {
		
		// This overload attaches and enables the animator but neither plays the impact state nor
		// schedules CleanUp.
		ToggleAnimator (true);
		transform.parent = owner.GetTransform ();
		transform.localPosition = Vector3.zero;

	}



	IEnumerator CleanUp () {
		float delay = 4f;
		yield return new WaitForSeconds (delay);

		// Detaching before returning to the pool stops a pooled object from staying under the last
		// unit.
		ResetPoolable ();
		ToggleAnimator (false);
		ReturnToPool ();
	}


	public override void ResetPoolable () {
		transform.parent = null;
	}

}
