/*
 * Impact effect whose two Init overloads and animator toggle all do nothing, so it adds no
 * behavior of its own.
 */
using UnityEngine;

public class SpellFXGeniePowerController : IImpactVFXController {
    public override void Init(IDestructibleController target, PlayerController caster, LaneController lane, float impactTime) {
    }

    public override void Init(Vector3 worldPosition, PlayerController caster, LaneController lane, float impactTime)
    {
        
    }

    protected override void ToggleAnimator(bool toggle) {
    }
}
