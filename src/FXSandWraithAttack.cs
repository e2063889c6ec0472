/*
 * Drives the owner's legacy Animation component instead of its own visuals. Init cross-fades the
 * owner to the attack clip over 0.05 s; after 0.2 s it cross-fades back to run over 0.4 s and
 * returns this object to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXSandWraithAttack : AbilityVFXController
{
  private const string atkName = "attack";
  private const string runName = "run";

  /// <summary>
  /// The new modifier hides the inherited Component.animation member with this field.
  /// </summary>
  private new Animation animation;
  private WaitForSeconds waitTime;
  private float duration = 0.2f;

  private void Awake()
  {
    // The wait is built once per instance and reused by every Init.
    waitTime = new WaitForSeconds(duration);
  }

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    animation = owner.animationController.GetAnimationComponent();
    animation.CrossFade(atkName, 0.05f);
    StartCoroutine(WaitAndPlayAnim(waitTime, animation, runName, 0.4f));
  }

  private IEnumerator WaitAndPlayAnim(WaitForSeconds waitTime, Animation animComponent, string animName, float crossfade)
  {
    yield return waitTime;
    animComponent.CrossFade(animName, crossfade);
    // The pool return does not wait for the 0.4 s fade, which runs on the owner's component.
    ReturnToPool();
  }
}
