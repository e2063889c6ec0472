/*
 * Vampire effect on the caster. Init attaches it to the bone marked by BoneLocatorScript on the
 * owner's active model. After a short delay it detaches, faces a fixed direction, shifts by an
 * offset and plays its impact state. For each stat-change ability effect it shows one trail per
 * unit that effect reaches and aims it at that unit. CleanUp then hides everything after two
 * seconds and returns the object to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXVampireSelf: FXVampireTarget {

	/// <summary>
	/// Cached in Awake, so Start and the coroutines can toggle them before any target is known.
	/// </summary>
	private VampireTrailController[] trails;
	[SerializeField] private Vector3 offSetFromSwordBone;
	[SerializeField] private float delay = 0.1f;



	private void Awake() {
		trails = GetComponentsInChildren<VampireTrailController>();
	}

	protected override void Start () {
		base.Start ();
		// Trails stay hidden until DispatchTargetEffects turns on the ones that have a target.
		ToggleTrails (false);
	}

	public override void Init (UnitController owner, List<UnitController> targetList, UnitAbility unitAbility) {

		BoneLocatorScript bone = owner.modelController.activeModel.GetComponentInChildren<BoneLocatorScript> ();
		// Parenting with zeroed local position and unit scale pins the effect to the bone during
		// the delay.
		transform.parent = bone.transform;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;

		StartCoroutine (DelayedActivate (delay, owner, targetList, unitAbility));
	}

	IEnumerator DelayedActivate (float delay, UnitController owner, List<UnitController> targetList, UnitAbility unitAbility) {
		yield return new WaitForSeconds (delay);
		// Detaching first lets the world rotation and offset below apply from the bone's last
		// position, not relative to it.
		transform.parent = null;
		transform.rotation = Quaternion.Euler (0f, 90f, 0f); 
		transform.position += offSetFromSwordBone;
		ToggleAnimator (true);
		// All trails are hidden before dispatch, so only trails with a target in this cast end up
		// visible.
		ToggleTrails (false);
		DispatchTargetEffects (owner, unitAbility);
		anim.Play(Singleton<SpellManager>.instance.hashimpact, 0);
		StartCoroutine (CleanUp ());
	}

	void ToggleTrails (bool toggle) {
		for (int i = 0; i < trails.Length; i++) {
			trails [i].gameObject.SetActive (toggle);
		}
	}

	void DispatchTargetEffects (UnitController owner, UnitAbility unitAbility) {
		// Only AbilityStatChange effects spawn trails. Each such effect starts again at trail 0,
		// so a later effect re-aims the trails an earlier one used.
		for (int i = 0; i < unitAbility.abilityEffects.Length; i++) {
			AbilityStatChange statEffect = unitAbility.abilityEffects [i] as AbilityStatChange;
			if (statEffect != null) {
				List<UnitController> rangeCheck = Singleton<UnitManager>.instance.GetUnits (owner.player.playerID, statEffect.aura, owner.laneID, true, false, statEffect.auraLaneTarget);
				for (int j = 0; j < rangeCheck.Count; j++) {
					// Units beyond the trail count get no trail. For example, 5 units in range and
					// 3 trails light trails 0 to 2 for the first three units.
					if (j < trails.Length) {
						trails [j].gameObject.SetActive (true);
						trails [j].AlignWithTarget (rangeCheck [j].transform);
					}
				}
			}
		}
	}


	IEnumerator CleanUp () {
		float delay = 2f;
		yield return new WaitForSeconds (delay);

		ResetPoolable ();
		ToggleAnimator (false);
		ToggleTrails (false);
		ReturnToPool ();
	}

	/// <summary>
	/// Only detaches from any parent; animator and trail state are reset by CleanUp itself.
	/// </summary>
	public override void ResetPoolable () {
		transform.parent = null;
	}

}
