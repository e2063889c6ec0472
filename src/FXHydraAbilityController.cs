/*
 * Plays a particle burst attached to the owner for 1.5 s, scaled by lane, then detaches it and
 * returns it to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;


public class FXHydraAbilityController : AbilityVFXController
{

  [SerializeField]
  private ParticleSystem particles;

  private float duration = 1.5f;
  /// <summary>
  /// Indexed by owner.laneID, so IDs must be 0, 1 or 2; lane 0 gives a scale of 1.75 and lane 2 a
  /// scale of 1.
  /// </summary>
  private float[] laneScales = new float[] { 1.75f, 1.3f, 1f };

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    transform.parent = owner.GetTransform();
    transform.localPosition = Vector3.zero;
    Vector3 scalevec = Vector3.one * laneScales[owner.laneID];
    particles.transform.localScale = scalevec;
    StartCoroutine(WaitAndReset(duration));
  }

  private IEnumerator WaitAndReset(float delay)
  {
    particles.Play();
    yield return new WaitForSeconds(delay);
    transform.SetParent(null);
    ReturnToPool();
  }

}
