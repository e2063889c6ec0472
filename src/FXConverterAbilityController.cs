/*
 * Pooled effect for the converter ability. Init moves it to the first target, sizes it for the
 * owner's lane, plays the hashimpact state, emits 20 particles and starts a four-second timer.
 * When the timer ends, Cleanup stops and clears the particles, detaches the object, disables the
 * animator and returns it to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXConverterAbilityController : AbilityVFXController
{
  [SerializeField]
  private ParticleSystem particles;

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    ToggleAnimator(true);
    // With an empty target list the effect stays at its current position.
    if (targetList.Count > 0)
      transform.position = targetList[0].transform.position;
    ScaleToLane(owner.lane);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);
    particles.Emit(20);
    StartCoroutine(Cleanup());
  }

  private IEnumerator Cleanup()
  {
    float delay = 4f;
    yield return new WaitForSeconds(delay);
    ResetPoolable();
    ToggleAnimator(false);
    ReturnToPool();
  }

  public override void ResetPoolable()
  {
    particles.Stop();
    particles.Clear();
    transform.parent = null;
    base.ResetPoolable();
  }
}
