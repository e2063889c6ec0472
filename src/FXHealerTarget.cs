/*
 * Effect placed on each healed unit. Init parents it at the unit's origin, sizes it for the unit's
 * lane and clears its world rotation. After 0.18 s it plays the hashimpact state, and 2 s later
 * Remove resets it, disables the animator and returns it to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXHealerTarget : AbilityVFXController
{

  private float delay = 0.18f;

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    transform.parent = owner.transform;
    transform.localPosition = Vector3.zero;
    ScaleToLane(owner.lane);

    // World rotation is cleared after parenting, so the effect keeps an identity rotation whatever
    // way the unit faces.
    transform.rotation = Quaternion.identity;

    StartCoroutine(DelayedPlay());
  }

  private IEnumerator DelayedPlay()
  {
    yield return new WaitForSeconds(delay);
    ToggleAnimator(true);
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
    // This local 2 s delay hides the 0.18 s field of the same name within this method.
    float delay = 2f;
    yield return new WaitForSeconds(delay);
    Remove();
  }

  public override void Remove()
  {
    ResetPoolable();
    ToggleAnimator(false);
    ReturnToPool();
  }

}
