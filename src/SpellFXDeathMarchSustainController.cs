/*
 * Activate parents the effect to the unit at its origin and restarts the "sustain" clip from frame
 * zero. Deactivate unparents it, then resets it and returns it to the pool.
 */
using UnityEngine;

public class SpellFXDeathMarchSustainController : ISustainVFXController {
    public override void Activate(UnitController unitController) {
        ToggleAnimator(true);
        transform.parent = unitController.transform;
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        anim.Play("sustain",0,0);
    }

    public override void Deactivate() {
        transform.parent = null;
        ToggleAnimator(false);
        ResetPoolable();
        ReturnToPool();
    }
}
