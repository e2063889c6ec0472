/*
 * Attaches a glow to the bone marked by BoneLocatorScript under the owner's active model, turned
 * -90 degrees about x, and plays the hashimpact state. It has no timer of its own; an outside
 * Remove call, as the minotaur burst makes, ends it. ResetPoolable detaches it before the base
 * reset, so the pooled object stops following the bone.
 */
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXMinotaurAbilityGlowController : AbilityVFXController
{
  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    transform.parent = owner.modelController.activeModel.GetComponentInChildren<BoneLocatorScript>().transform;
    transform.localPosition = Vector3.zero;
    transform.localScale = Vector3.one;
    transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
    ToggleAnimator(true);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);
  }

  private void Start()
  {
    anim.Play(Singleton<SpellManager>.instance.hashimpact);
    base.Start();
  }

  public override void Remove()
  {
    ResetPoolable();
    ToggleAnimator(false);
    ReturnToPool();
  }

  /// <summary>
  /// Remove calls this before disabling the animator and returning the object to the pool.
  /// </summary>
  public override void ResetPoolable()
  {
    transform.parent = null;
    base.ResetPoolable();
  }
}
