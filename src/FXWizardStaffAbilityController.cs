/*
 * Wizard staff charge visual for a live unit. After Activate, each frame reads the unit's next
 * timed ability progress and scrubs the charge animation to that fraction. Near full charge it
 * plays the release state once and blocks scrubbing for 1.5 seconds. It shuts down when the unit's
 * OnRemove fires and unsubscribes on remove or disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXWizardStaffAbilityController: GenericUnitVisual {

	[SerializeField] private Animator chargeAnim;
	[SerializeField] private Animator releaseAnim;
	[SerializeField] private bool isLive;
	[SerializeField] private AlphaParameterControl alphaScript;
	[SerializeField] private Renderer[] rends;
	private bool isReleasePlaying = false;
	private UnitController unitController;
	private float glowT;


	private void Awake () {
		isLive = false;
		ToggleAnimator (false);
	}

	private void Start () {
		
	}

	/// <summary>
	/// Hides the charge animator, its game object and every listed renderer together.
	/// </summary>
	private void ToggleAnimator (bool toggle) {
		chargeAnim.enabled = toggle;
		for (int i = 0; i < rends.Length; i++) {
			rends [i].enabled = toggle;
		}
		chargeAnim.gameObject.SetActive (toggle);
	}

	public override void Activate (UnitController unitController) {
		this.unitController = unitController;
		isLive = true;
		// The OnRemove subscription lets the unit switch this visual off when it is removed.
		unitController.OnRemove += OnRemove;
		ToggleAnimator (true);
	}

	void Update () {
		if (!isLive) {
			// The alpha control script runs only while the visual is live.
			alphaScript.enabled = false;
			return;
		}
		else {
			alphaScript.enabled = true;
		}
		glowT = unitController.abilityController.GetNextTimedAbilityValue ();
		// The 0.98 threshold starts the release slightly before full charge. isReleasePlaying
		// keeps it from restarting on the following frames.
		if (glowT >= 0.98f && !isReleasePlaying) {
			chargeAnim.Play (Singleton<SpellManager>.instance.hashimpact);
			isReleasePlaying = true;
			StartCoroutine (FlipBool (1.5f));

		}
		// A value of 1 or more wraps to 0, so a full charge is scrubbed as the start of the charge
		// state.
		if (glowT >= 1f) {
			glowT = 0f;
		}
		if (!isReleasePlaying) {
			// Normalized time follows ability progress. For example, a value of 0.4 holds the
			// charge state at 40%, so the ability timer, not the animator clock, drives playback.
			chargeAnim.Play ("charge", 0, glowT);
		}
	}

	IEnumerator FlipBool (float dur) {
		yield return new WaitForSeconds (dur);
		// Inverts the flag instead of clearing it; after a release it returns scrubbing to Update.
		isReleasePlaying = !isReleasePlaying;
	}

	private void UnSubscribe () {
		// Guards against OnDisable running before Activate has assigned a unit.
		if (unitController) {
			unitController.OnRemove -= OnRemove;
		}
	}

	private void OnRemove () {
		ToggleAnimator (false);
		isLive = false;
		UnSubscribe ();
	}

	private void OnDisable () {
		UnSubscribe ();
	}


}
