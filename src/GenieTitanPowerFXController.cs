/*
 * Genie titan power effect. Awake spawns the effect prefab hidden and caches its animator. Show
 * parents it here, mirrors it for the local player, triggers the island's titan power animation
 * and plays the impact state. After the stored wait, Stop hides the renderers and animator again.
 */
using UnityEngine;
using System.Collections;

public class GenieTitanPowerFXController : TitanPowerFXController {

	[SerializeField] private GameObject fxPrefab;
	private GameObject fx;
	private Renderer[] allRenderers;
	private WaitForSeconds waitTime;

	/// <summary>
	/// Length in seconds of the wait used before hiding the effect after Show.
	/// </summary>
	private float dur = 3.367f;

	private void Awake () {
		// Spawned at the world origin, turned 180 degrees about Y.
		fx = Instantiate (fxPrefab, Vector3.zero, Quaternion.Euler (0f, 180f, 0f)) as GameObject;
		StartCoroutine (WaitAndParent (fx.transform, transform));
		// The renderer list is cached once and reused by every later show and hide.
		allRenderers = fx.GetComponentsInChildren<Renderer> ();
		ToggleAllRenderers (false);
		anim = fx.GetComponent<Animator> (); 
		waitTime = new WaitForSeconds (dur);
		ToggleAnimator (true);
	}

	IEnumerator WaitAndParent (Transform child, Transform parent) {
		yield return waitTime;
		child.parent = parent;
	}

	void ToggleAllRenderers (bool toggle) {
		for (int i = 0; i < allRenderers.Length; i++) {
			// Null entries are skipped, so a renderer destroyed since caching does not stop the
			// rest from toggling.
			if (allRenderers[i] != null) {
				allRenderers [i].enabled = toggle;
			}

		}
	}

	IEnumerator WaitAndDisable () {
		yield return waitTime;
		Stop ();
	}

	public override void Stop () {
		
		ToggleAllRenderers (false);
		ToggleAnimator (false);
	}

	public override void Show () {

		// SetParent with true keeps the effect's world position, rotation and scale, so the
		// placement from Awake survives parenting.
		if (fx.transform.parent == null) {
			fx.transform.SetParent (transform, true);
		}
		if (animationController.titanController.mySettings.isLocalPlayer) {
			Vector3 localScale = fx.transform.localScale;
			// Setting x scale to -1 mirrors the effect for the local player's side.
			localScale.x = -1;
			fx.transform.localScale = localScale;
		}

		Singleton <IslandManager>.instance.GetIsland (animationController.titanController.mySettings.playerID).animationController.TriggerTitanPowerAnimation ();
		ToggleAnimator (true);
		anim.Play ("impact", 0, 0.05f);
		ToggleAllRenderers (true);
		StartCoroutine (WaitAndDisable ());
	}

	protected void ToggleAnimator (bool toggle) {
		// anim comes from the spawned prefab and may be missing, so toggling is skipped when it is
		// null.
		if (anim) {
			anim.enabled = toggle;
			anim.gameObject.SetActive (toggle);
		}
	}

}
