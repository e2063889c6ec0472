/*
 * Pooled base for impact effects that Init starts either at a destructible target or at a world
 * position, with caster, lane and impact time; subclasses supply animator toggling.
 */
using Magic;
using UnityEngine;

public abstract class IImpactVFXController : Poolable {

	public abstract void Init(IDestructibleController target, PlayerController caster, LaneController lane, float impactTime);
	public abstract void Init(Vector3 worldPosition, PlayerController caster, LaneController lane, float impactTime);
	protected abstract void ToggleAnimator(bool toggle);

	// World scale does not match logical scale of lane
	public void ScaleToLane(LaneController lane)
	{
		transform.localScale = Vector3.one * LaneManager.instance.GetLane(lane.laneID).GetLogicalScaleFactor();
	}

}
