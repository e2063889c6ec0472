/*
 * Parents a fortify effect to the owner, mirrors it on x for a non-local player, and plays the
 * fortify state after 0.15 s. The effect stays until the owner raises OnRemove, which sets the
 * animation back to idle and returns the effect to the pool.
 */
using UnityEngine;
using System.Collections;

public class FXGargoyleFortifyController : AbilityVFXController 
{

  private WaitForSeconds waitTime;
  private float startDelay = 0.15f;

  protected override void Start()
  {
    base.Start();
    // The wait is built once here and reused by every DelayedStart.
    waitTime = new WaitForSeconds(startDelay);
  }

  public override void Init(UnitController owner, System.Collections.Generic.List<UnitController> targetList, UnitAbility unitAbility)
  {
    transform.parent = owner.transform;
    transform.localPosition = Vector3.zero;
    transform.localScale = Vector3.one;

    Vector3 scale = transform.localScale; 
    // Units of the local player keep x = 1 and the opponent's get x = -1, so the effect faces the
    // other way.
    scale.x = (owner.player.isLocalPlayer) ? 1f : -1f;
    transform.localScale = scale;

    StartCoroutine(DelayedStart());

    owner.OnRemove += Owner_OnRemove;
  }

  private IEnumerator DelayedStart()
  {
    yield return waitTime;
    ToggleAnimator(true);
    anim.Play("fortify");
  }

  void Owner_OnRemove ()
  {
    anim.Play("idle");
    ToggleAnimator(false);
    ReturnToPool();
  }

}
