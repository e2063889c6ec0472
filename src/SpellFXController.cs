/*
 * Pooled base for spell effects: Init is an empty hook, ManualUpdate must be supplied, and
 * ScaleToLane scales uniformly by the target lane's logical scale factor.
 */
using UnityEngine;

public abstract class SpellFXController : Poolable {
    public virtual void Init(PlayerController caster, IDestructibleController destructibleController, float impactDelay, SpellData spellData) {

    }

    public virtual void ScaleToLane(IDestructibleController destructibleController) {
        transform.localScale = Vector3.one * LaneManager.instance.GetLane(destructibleController.laneID).GetLogicalScaleFactor();
    }

    public abstract void ManualUpdate();
}
