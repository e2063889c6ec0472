/*
 * Pooled effect that attaches to the owner unit and drives its material's "_Alpha" along
 * alphaCurve over animDuration seconds, then detaches and returns to the pool. Start puts a
 * private copy of the material on the renderer, so the per-frame writes to sharedMaterial reach
 * only this renderer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXAttackImpactAbilityController : AbilityVFXController {
    [SerializeField]
    Renderer rend;
    [SerializeField]
    float animDuration;
    [SerializeField]
    AnimationCurve alphaCurve;

    void Start() {
        var newMat = new Material(rend.material);
        newMat.name += "_runTimeMat";
        rend.sharedMaterial = newMat;
    }

    public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility) {
        transform.parent = owner.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        transform.rotation = Quaternion.Euler(Vector3.zero);

        StartCoroutine(Execute());
    }

    IEnumerator Execute() {
        var t = 0f;
        while(t < 1f) {
            var targetVal = alphaCurve.Evaluate(t);
            rend.sharedMaterial.SetFloat("_Alpha", targetVal);

            // t counts the fraction of animDuration elapsed; at 0.5 s and 60 fps each frame adds
            // about 0.033, so the loop runs about 30 frames. A zero animDuration makes t infinite
            // after one frame.
            t += Time.deltaTime / animDuration;

            yield return null;
        }

        // The last loop pass can stop short of t = 1, so the curve's end value is set explicitly.
        rend.sharedMaterial.SetFloat("_Alpha", alphaCurve.Evaluate(1f));
        CleanUp();
    }

    void CleanUp() {
        transform.parent = null;
        ReturnToPool();
    }
}
