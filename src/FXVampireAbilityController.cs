/*
 * Attaches the vampire effect to the owner and draws a trail from it to each unit picked by the
 * ability's stat-change aura. Init collects targets, hides all trails, then enables and aligns one
 * trail per target, up to the number of trails found in Start. After four seconds it disables its
 * animator and returns to the pool; its ResetPoolable only detaches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXVampireAbilityController : AbilityVFXController
{
  private SkinnedTrailController[] trails;

  private void Start()
  {
    // Trails are collected once; Init can use only as many as exist under this object.
    trails = GetComponentsInChildren<SkinnedTrailController>();
    base.Start();
  }

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    ToggleAnimator(true);
    transform.parent = owner.GetTransform();
    transform.localPosition = Vector3.zero;

    List<UnitController> targets = new List<UnitController>();

    for (int j = 0; j < unitAbility.abilityEffects.Length; j++)
    {
      // Effects that are not an AbilityStatChange give null and are skipped.
      AbilityStatChange change = unitAbility.abilityEffects[j] as AbilityStatChange;
      if (change != null)
      {
        // Each stat-change effect replaces the list, so only the last one's targets get trails,
        // and the hashimpact state restarts for each such effect.
        targets = Singleton<UnitManager>.instance.GetUnits(owner.playerID, change.aura, owner.laneID, true, true, change.auraLaneTarget);
        anim.Play(Singleton<SpellManager>.instance.hashimpact);
      }
    }

    // Hiding every trail first clears any left visible from the previous use.
    ToggleTrails(false);

    for (int j = 0; j < targets.Count; j++)
    {
      // Targets beyond the trail count get no trail; five targets with three trails show three.
      if (j < trails.Length)
      {
        trails[j].GetComponent<Renderer>().enabled = true;
        trails[j].AlignWithTarget(targets[j].transform);
      }
    }

    StartCoroutine(CleanUp());
  }

  private void ToggleTrails(bool toggle)
  {
    for (int i = 0; i < trails.Length; i++)
    {
      trails[i].GetComponent<Renderer>().enabled = toggle;
    }
  }

  private IEnumerator CleanUp()
  {
    float delay = 4f;
    yield return new WaitForSeconds(delay);
    ResetPoolable();
    ToggleAnimator(false);
    ReturnToPool();
  }

  public override void ResetPoolable()
  {
    transform.parent = null;
  }
}
