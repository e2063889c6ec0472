/*
 * Attaches the shield bot's impact effect to the owner, using the model controller's rotation and
 * mirrored on x for the opponent. It fires the impact trigger and returns to the pool 0.75 s
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXShieldBotAttackController : AbilityVFXController
{
  private WaitForSeconds wait;
  private float duration = 0.75f;

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    transform.parent = owner.transform;
    transform.localPosition = Vector3.zero;
    // World rotation comes from the model controller after parenting, so the effect follows the
    // model's facing instead of the owner root's.
    transform.rotation = owner.modelController.transform.rotation;
    transform.localScale = Vector3.one;
    HandleMirroring(owner);

    ToggleAnimator(true);
    // Created on first use and reused in later pool cycles.
    if (wait == null)
      wait = new WaitForSeconds(duration);

    StartCoroutine(Execute());
  }

  private void HandleMirroring(UnitController owner)
  {
    if (!owner.player.isLocalPlayer)
    {
      Vector3 scale = transform.localScale;
      scale.x *= -1;
      transform.localScale = scale;
    }
  }

  private IEnumerator Execute()
  {
    anim.SetTrigger("impact");
    yield return wait;
    ToggleAnimator(false);
    ResetPoolable();
    ReturnToPool();
  }
}
