/*
 * Activate stores the unit, tints it with the freeze color over tintDuration, and plays "sustain"
 * at the unit's position and scale. Deactivate starts a cleanup that recolors the unit with black
 * over the same duration and plays "out". After 0.34 seconds it resets, disables the animator and
 * returns the object to the pool.
 */
using UnityEngine;
using System.Collections;

public class SpellFXFreezeSustainController : ISustainVFXController {
    private Vector3 decalOrgPos;
    private float tintDuration = .4f;

    [SerializeField]
    private Color freezeTintColor;

    private UnitController unitController;

    private SpellData spellData;

    private void Start() {
        ToggleAnimator(false);
    }

    /// <summary>
    /// Plays the sustain with no unit attached and calls Deactivate by name one second later.
    /// </summary>
    private void DebugActivate() {
        ToggleAnimator(true);
        anim.Play("sustain");
        Invoke("Deactivate", 1);
    }

    public override void Activate(UnitController unitController) {
        this.unitController = unitController;
        unitController.animationController.flashController.DoCustomColoring(freezeTintColor,tintDuration);

		ToggleAnimator(true);
		transform.position = this.unitController.transform.position;
		transform.localScale = this.unitController.transform.localScale;
		anim.Play("sustain"); 

    }

    public override void Deactivate() {
        StartCoroutine(CleanUp());
    }

    private IEnumerator CleanUp() {
        if (unitController) {
            unitController.animationController.flashController.DoCustomColoring(Color.black, tintDuration);
        }
        transform.parent = null;

        anim.Play("out");
        yield return new WaitForSeconds(.34f);
        ResetPoolable();
        ToggleAnimator(false);
        ReturnToPool();
    }
}
