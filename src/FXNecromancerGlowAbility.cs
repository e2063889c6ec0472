/*
 * Plays a one-off glow at the owner's position, scaled for the lane, for four seconds, then
 * disables its animator and returns to the pool. Its ResetPoolable only detaches and does not call
 * the base reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXNecromancerGlowAbility : AbilityVFXController
{
  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    ToggleAnimator(true);
    // Only the position is copied; the effect is not parented, so it stays where the owner was at
    // cast time.
    transform.position = owner.transform.position;
    ScaleToLane(owner.lane);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);
    StartCoroutine(CleanUp());
  }

  private void Test()
  {
    ToggleAnimator(true);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);
  }

  private IEnumerator CleanUp()
  {
    float duration = 4f;
    yield return new WaitForSeconds(duration);
    ResetPoolable();
    ToggleAnimator(false);
    ReturnToPool();
  }

  public override void ResetPoolable()
  {
    transform.parent = null;
  }
}
