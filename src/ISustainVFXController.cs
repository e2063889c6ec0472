/*
 * Pooled base for lasting effects, activated on a unit or on a lane with a sender, and ended by
 * Deactivate; lane activation and condition effects do nothing unless overridden.
 */
using Magic;
using UnityEngine;

public abstract class ISustainVFXController : Poolable {

	[SerializeField] public Animator anim;

	public abstract void Activate(UnitController unitController);
	public virtual void Activate(LaneController laneController, PlayerController sender) {}

	public abstract void Deactivate();

	protected void ToggleAnimator(bool toggle)
	{
		// The animator reference is optional; when it is missing, toggling does nothing.
		if (anim) anim.enabled = toggle;
	}

	public void ScaleToLane(LaneController lane)
	{
		transform.localScale = Vector3.one * LaneManager.instance.GetLane(lane.laneID).GetLogicalScaleFactor();
	}

	public virtual void TriggerConditionEffect(int effectIndex) { }

}
