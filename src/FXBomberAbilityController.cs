/*
 * Pooled impact effect that moves to the owner, scales to its lane, plays the SpellManager impact
 * animation and shakes the camera. Awake caches the Animator that Init and CleanUp use. After a
 * fixed 3.5 seconds, the animator is turned off and the object returns to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXBomberAbilityController : AbilityVFXController {
    void Awake() {
        anim = GetComponentInChildren<Animator>();
    }

    void Start() {
        base.Start();
    }

    public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility) {
        ToggleAnimator(true);

        transform.position = owner.transform.position;

        ScaleToLane(owner.lane);

        anim.Play(Singleton<SpellManager>.instance.hashimpact);

        Singleton<InGameCameraController>.instance.Shake(0.2f, 0.5f, 0f);
        StartCoroutine(CleanUp());
    }

    IEnumerator CleanUp() {
        float duration = 3.5f;
        yield return new WaitForSeconds(duration);

        ResetPoolable();
        ToggleAnimator(false);
        ReturnToPool();
    }

    /// <summary>
    /// Empty override, so the call in CleanUp resets nothing here.
    /// </summary>
    public override void ResetPoolable() { }
}
