/*
 * When AttackGlow is called, scrolls the glow renderer's texture vertically along UVCurve for
 * glowDuration seconds, then parks the offset at y = -1. Start gives the renderer its own copy of
 * its material, so the offset changes touch only this instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXScorpionAttackAbilityController : GenericUnitVisual
{
  [SerializeField] private Renderer glowRend;
  [SerializeField] private AnimationCurve UVCurve;
  [SerializeField] private float glowDuration;

  private Material runtimeMat;

  // Use this for initialization
  private void Start()
  {
	runtimeMat = new Material(glowRend.material);
	runtimeMat.name = glowRend.material.name + "_runTimeMat";
	// Assigning the copy as sharedMaterial means the sharedMaterial writes below reach only this
	// renderer.
	glowRend.sharedMaterial = runtimeMat;
  }

  public override void Activate(UnitController unitController)
  {
  }

  public void AttackGlow()
  {
    StartCoroutine(DoGlow());
  }

  private IEnumerator DoGlow()
  {
    float t = 0f;
    while (t < 1f)
    {
      float curve = UVCurve.Evaluate(t);
	  Vector2 newOffset = new Vector2(0f, curve);
      glowRend.sharedMaterial.mainTextureOffset = newOffset;
      // t runs from 0 to 1; with glowDuration 0.5 at 60 fps it grows about 0.033 per frame and the
      // loop ends after about 30 frames.
      t += Time.deltaTime / glowDuration;
      yield return null;
    }
    glowRend.sharedMaterial.mainTextureOffset = new Vector2(0f, -1f);
  }
}
