/*
 * Freeze impact that attaches to its target and plays the "leadIn" clip. After 1.2 seconds it
 * resets, disables its animator and returns to the pool. Start launches the same sequence itself
 * only when impactRunning shows none is under way.
 */
using UnityEngine;
using System.Collections;

public class SpellFXFreezeImpactController : IImpactVFXController {
    [SerializeField]
    private Animator anim;

    private bool impactRunning;

    protected override void ToggleAnimator(bool toggle) {
        if (anim) {
            anim.enabled = toggle;
        }
    }

    private void Start() {
        if (!impactRunning) {
            StartCoroutine(Impact());
        }
    }

    public override void Init(IDestructibleController target, PlayerController caster, LaneController lane, float impactTime) {
        ToggleAnimator(true);
        // Parented with zero offset and unit local scale so the effect follows the target as it
        // moves.
        transform.parent = target.GetTransform();
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        StartCoroutine(Impact());
    }

    private IEnumerator Impact() {
        impactRunning = true;
        anim.Play("leadIn");
        yield return new WaitForSeconds(1.2f);
        ResetPoolable();
        ToggleAnimator(false);
        impactRunning = false;
        ReturnToPool();
    }
    public override void Init(Vector3 worldPosition, PlayerController caster, LaneController lane, float impactTime)
    {
        
    }

    public override void ResetPoolable() {
        base.ResetPoolable();
    }
}
