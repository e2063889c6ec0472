/*
 * Shows a spider web effect on a unit: Activate places and scales it, then triggers the in
 * animation; Deactivate triggers out and, after outDuration seconds, disables the animator and
 * returns it to the pool.
 */
using UnityEngine;
using System.Collections;

public class SpellFXSpiderWebController : ISustainVFXController
{
	private int hashIn = Animator.StringToHash("in");
	private int hashOut = Animator.StringToHash("out");
	private float outDuration = 0.267f;
	private WaitForSeconds wait;

	void Awake()
	{
		wait = new WaitForSeconds(outDuration);
	}

	override public void Activate(UnitController unitController)
	{
		transform.position = unitController.transform.position;
		transform.SetParent(unitController.transform);
		// The 0.75 is set in the unit's space and unparenting keeps the world scale, so a unit
		// scaled 2 gets a web scaled 1.5.
		transform.localScale = Vector3.one * 0.75f;
		transform.SetParent(null);
		ToggleAnimator(true);
		
		anim.SetTrigger(hashIn);
	}

	private void ScaleToLane(int laneID)
	{
		// Grab lane to get scale values
		float scale = LaneManager.instance.GetLane(laneID).GetLogicalScaleFactor();

		// Apply lane scale values to the web
		transform.localScale = Vector3.one * scale * 0.6f;
	}

	public override void Deactivate()
	{
		transform.SetParent(null);
		anim.SetTrigger(hashOut);
		StartCoroutine(WaitAndCleanUp());
	}

	IEnumerator WaitAndCleanUp()
	{
		yield return wait;
		ToggleAnimator(false);
		ReturnToPool();
	}
}
