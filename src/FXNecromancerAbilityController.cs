/*
 * Attaches the necromancer effect to the owner's located bone with a zeroed local transform. After
 * 0.35 s it plays the hashimpact state, and after 2 s more it removes itself: it resets, disables
 * its animator and returns to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXNecromancerAbilityController : AbilityVFXController
{
  private float delay = 0.35f;
  private void Awake()
  {
    // Always takes the first Animator in this object or its children, replacing any value already
    // in anim.
    anim = GetComponentInChildren<Animator>();
  }

  private void Start()
  {
    base.Start();
  }

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    // Throws if the active model has no BoneLocatorScript, since the null result is dereferenced
    // next.
    BoneLocatorScript bone = owner.modelController.activeModel.GetComponentInChildren<BoneLocatorScript>();
    transform.parent = bone.transform;
    transform.localPosition = Vector3.zero;
    transform.localRotation = Quaternion.Euler(Vector3.zero);
    transform.localScale = Vector3.one;
    StartCoroutine(PlayDelayed(delay, owner, targetList, unitAbility));
  }

  private IEnumerator PlayDelayed(float delay, UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    yield return new WaitForSeconds(delay);
    ToggleAnimator(true);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);
    StartCoroutine(CleanUp());
  }

  private IEnumerator CleanUp()
  {
    // This local 2 s delay hides the 0.35 s field within this method.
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
