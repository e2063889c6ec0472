/*
 * Plays a burst at the owner's position, scaled for the lane. It first removes any
 * FXMinotaurAbilityGlowController found under the owner's active model. After two seconds it
 * disables its animator and returns to the pool; ResetPoolable is overridden empty, so the base
 * reset is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXMinotaurAbilityBurstController : AbilityVFXController
{
  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    ToggleAnimator(true);
    var glow = owner.modelController.activeModel.GetComponentInChildren<FXMinotaurAbilityGlowController>();
    // When no glow is found, there is nothing to remove and the burst plays alone.
    if (glow)
      glow.Remove();
    transform.position = owner.transform.position;
    ScaleToLane(owner.lane);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);

    StartCoroutine(CleanUp());
  }

  private IEnumerator CleanUp()
  {
    float duration = 2f;
    yield return new WaitForSeconds(duration);
    ResetPoolable();
    ToggleAnimator(false);
    ReturnToPool();
  }

  public override void ResetPoolable()
  {
  }
}
