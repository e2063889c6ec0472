/*
 * Plays the healer's own effect on the owner and spawns a pooled FXHealerTarget on every friendly
 * unit picked by each of the ability's stat-change effects, skipping the owner. After three
 * seconds, Remove resets the object, disables the animator and returns it to the pool. Start hides
 * a separate serialized set of animators by deactivating their objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXHealerAbilityController : AbilityVFXController
{
  private UnitController owner;

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    this.owner = owner;
    ToggleAnimator(true);
    transform.parent = owner.GetTransform();
    transform.localPosition = Vector3.zero;
    transform.localScale = Vector3.one;

    DispatchTargetEffects(unitAbility);

    anim.Play(Singleton<SpellManager>.instance.hashimpact);
    StartCoroutine(CleanUp());
  }

  private void DispatchTargetEffects(UnitAbility unitAbility)
  {
    for (int j = 0; j < unitAbility.abilityEffects.Length; j++)
    {
      // The cast is direct, so every effect must be an AbilityStatChange or null; null entries are
      // skipped.
      AbilityStatChange change = (AbilityStatChange)unitAbility.abilityEffects[j];
      if (change != null)
      {
        // Friendly units in the owner's lane, inactive and dying ones included, filtered by the
        // effect's auraLaneTarget.
        var targets = Singleton<UnitManager>.instance.GetUnits(
          requestPlayerID: owner.player.playerID,
          playerTargetType: PlayerTargetType.Friendly,
          laneID: owner.laneID,
          onlyActive: false,
          includeDying: true,
          laneTargetType: change.auraLaneTarget);

        // With two stat-change effects, a unit matched by both gets two target effects, one per
        // pass.
        for (int k = 0; k < targets.Count; k++)
        {
          if (targets[k] == owner)
            continue;
          FXHealerTarget target = Singleton<PoolManager>.instance.GetPoolable<FXHealerTarget>();
          // FXHealerTarget.Init does not read the target list, so an empty one is enough.
          target.Init(targets[k], new List<UnitController>(), unitAbility);
        }
      }
    }
  }

  private void Start()
  {
    base.Start();
    // The animators in anims stay hidden until something outside this file enables them.
    ToggleAnimators(false);
  }

  [SerializeField]
  private Animator[] anims;

  private void ToggleAnimators(bool toggle)
  {
    for (int j = 0; j < anims.Length; j++)
    {
      anims[j].gameObject.SetActive(toggle);
      anims[j].enabled = toggle;
    }
  }

  private void Test()
  {
    ToggleAnimator(true);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);
  }

  public override void ResetPoolable()
  {
    // Detaching before the base reset keeps the pooled object from following the owner's
    // transform.
    transform.parent = null;
    base.ResetPoolable();
  }

  private IEnumerator CleanUp()
  {
    float delay = 3f;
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
