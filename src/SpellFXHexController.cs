/*
 * Hex impact effect. Init enables the animator, moves to the target's position, scales to the lane
 * and fires the "start" trigger. After 1.2 seconds it disables the animator and returns to the
 * pool.
 */
using UnityEngine;
using System.Collections;

public class SpellFXHexController : IImpactVFXController {
    [SerializeField]
    private Animator anim;

    private void Awake() {
        // Awake replaces any inspector-assigned animator with the first one found on this object
        // or its children.
        anim = GetComponentInChildren<Animator>();
    }

    protected override void ToggleAnimator(bool toggle) {
        if (anim) {
            anim.enabled = toggle;
        }
    }

    private void Start() {
        ToggleAnimator(false);
    }

    public override void Init(IDestructibleController target, PlayerController caster, LaneController lane, float impactTime) {
        ToggleAnimator(true); 
        transform.position = target.GetTransform().position;
        ScaleToLane(lane);
        anim.SetTrigger("start");
        StartCoroutine(CleanUp(1.2f));
    }

    public override void Init(Vector3 worldPosition, PlayerController caster, LaneController lane, float impactTime)
    {
        
    }

    private IEnumerator CleanUp(float delay) {
        yield return new WaitForSeconds(delay);
        ToggleAnimator(false);
        ReturnToPool();
    }

    public override void ResetPoolable() {
    }
}
