/*
 * Plays a four-second effect at the owner's position, scaled for the lane, with the bone group
 * turned to a random yaw on each cast. It then disables its animator and returns to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXSkeletonAbilityController : AbilityVFXController
{
  [SerializeField]
  private Transform boneGrp;

  private void Start()
  {
    base.Start();
  }

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    ToggleAnimator(true);
    transform.position = owner.transform.position;
    ScaleToLane(owner.lane);
    // The int overload of Random.Range gives whole degrees from 0 to 359.
    boneGrp.transform.localRotation = Quaternion.Euler(Vector3.up * UnityEngine.Random.Range(0, 360));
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
    // Only detaches; the base reset is not called.
    transform.parent = null;
  }
}
