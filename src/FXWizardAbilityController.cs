/*
 * Wizard ability projectile. Init places the effect at the owner, facing forward or reversed by
 * side. It builds a spline from the path markers to a point two units above the opposing village
 * entrance of the owner's lane. It then tweens the projectile along the spline over the ability
 * delay while curving its roll. At arrival the projectile hides, the impact animator plays at the
 * path's end, and half a second later everything resets and returns to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXWizardAbilityController : AbilityVFXController {

	[SerializeField] private GameObject projectile;
	[SerializeField] private TrailRenderer trail;
	[SerializeField] private Transform[] pathPoints;
	[SerializeField] private AnimationCurve rotationCurve;

	/// <summary>
	/// Reused between casts and cleared in Init, so points from a previous cast never reach the new
	/// spline.
	/// </summary>
	private List<Vector3> points = new List<Vector3>();
	/// <summary>
	/// True only from spline build to CleanUp, so gizmos are drawn only while a path exists.
	/// </summary>
	private bool debugMode = false;
	private GoSpline spline;

	protected override  void Start () {
		
		trail.enabled = false;
		ToggleAnimator (false);
	}

	public override void Init (UnitController owner, List<UnitController> targetList, UnitAbility unitAbility) {

		transform.position = owner.transform.position; 
		// The remote player's cast is turned 180 degrees about Y, which mirrors the world
		// positions of the path markers.
		transform.rotation = owner.player.isLocalPlayer ? Quaternion.Euler (Vector3.zero): Quaternion.Euler (new Vector3(0, 180, 0));
		trail.enabled = true;
		points.Clear ();
		// The first marker is added twice, and the end point below is also added twice, so the
		// list starts and ends with a repeated point.
		points.Add (pathPoints [0].position);

		for (int i = 0; i < pathPoints.Length; i++) {
			points.Add (pathPoints [i].position);
		}

		projectile.transform.position = points [0];
		// The negated isLocalPlayer picks the entrance of the other player's village.
		points.Add (LaneManager.instance.GetLane (owner.laneID).GetVillageEntrancePosition (!owner.player.isLocalPlayer) + Vector3.up * 2);
		points.Add (LaneManager.instance.GetLane (owner.laneID).GetVillageEntrancePosition (!owner.player.isLocalPlayer) + Vector3.up * 2);

		debugMode = true;
		spline = new GoSpline (points, false);
		spline.buildPath ();


		projectile.SetActive (true);
		// The impact animator sits at the spline's last point, where the projectile arrives.
		anim.transform.position = points [points.Count - 1];


		// The 0.1 second floor keeps the tween and rotation duration above zero. For example, an
		// abilityDelay of 0 gives 0.1, and 1.2 stays 1.2.
		float delay = Mathf.Max (0.1f, unitAbility.abilityDelay);

		Go.to ( projectile.transform, delay, new GoTweenConfig().positionPath(spline, false, GoLookAtType.None, null ).setEaseType(GoEaseType.CircIn) );
		StartCoroutine (HandleRotation (delay));
		StartCoroutine (ImpactExplosion (delay));
	}

	IEnumerator ImpactExplosion (float delay) {
		yield return new WaitForSeconds (delay);
		projectile.SetActive (false);
		ToggleAnimator (true);
		// Playback starts at 18% of the ChargeUp state's normalized time.
		anim.Play ("ChargeUp", 0, 0.18f);
		yield return new WaitForSeconds (0.5f);
		CleanUp ();
	}

	IEnumerator HandleRotation (float duration) {
		float t = 0f;
		while (t < 1f) {
			Vector3 rot = projectile.transform.rotation.eulerAngles;
			// t runs from 0 to 1 over duration, and the curve value is scaled to degrees of roll.
			// For example, a curve value of 0.5 gives 10 degrees. Only z changes, so any other
			// rotation is kept.
			rot.z = rotationCurve.Evaluate (t) * 20f;
			projectile.transform.rotation = Quaternion.Euler (rot);
			t += Time.deltaTime / duration;
			yield return null;
		}
	}

	void OnDrawGizmos () {
		if (debugMode) {
			spline.drawGizmos (2);
			Gizmos.color = Color.green;
			for (int i = 0; i < points.Count; i++) {
				Gizmos.DrawWireSphere (points [i], 0.4f);
			}
		}
	}

	void CleanUp () {
		trail.enabled = false;
		// The projectile is reset to its local origin, so the next Init starts it from a known
		// spot before moving it.
		projectile.transform.localPosition = Vector3.zero;
		ToggleAnimator (false);
		ReturnToPool ();
		debugMode = false;
	}



}
