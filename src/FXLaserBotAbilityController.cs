/*
 * Places the laser effect at the owner, mirrored for the opponent and sized for the lane. It plays
 * the hashimpact state and one ability sound picked at random for the unit. One coroutine returns
 * the effect to the pool after 1.967 s. Another flashes, after 1 s, every active, non-dying enemy
 * in front of the owner in its targeted lane. Remove ends early: it stops both coroutines and the
 * sound before the same teardown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;

public class FXLaserBotAbilityController : AbilityVFXController
{

  private Coroutine mainRoutine;
  private Coroutine impactFlashRoutine;
  private UnitController owner;
  private AudioClipData audioClip;
  private float duration = 1.967f;

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    this.owner = owner;
    transform.position = owner.GetTransform().position;
    transform.localRotation = owner.GetTransform().rotation;
    ScaleToLane(owner.lane);
    Vector3 scale = transform.localScale;

    // The opponent's effect is flipped on x after lane scaling, so the mirror keeps the lane size.
    if (!owner.player.isLocalPlayer)
      scale.x *= -1;
    transform.localScale = scale;

    ToggleAnimator(true);
    anim.Play(Singleton<SpellManager>.instance.hashimpact);

    AudioClipData[] clips = TitanAudioManager.GetUnitAudio(owner.unitID).abilities;
    // The int overload of Random.Range excludes the upper bound, so the index runs from 0 to
    // Length - 1.
    audioClip = clips[UnityEngine.Random.Range(0, clips.Length)];

    audioClip.Play(0f);

    mainRoutine = StartCoroutine(CoCleanUp(duration));
    impactFlashRoutine = StartCoroutine(CoImpactFlashesOnTargets(1f));
  }

  IEnumerator CoImpactFlashesOnTargets(float delay)
  {
    yield return new WaitForSeconds(delay);
    // Targets are looked up again when the flash fires, using the unit manager instead of the list
    // passed to Init.
    var targetList = CoreGameTools.GetUnitsInFront(
      owner,
      Singleton<UnitManager>.instance.GetUnits(owner.playerID, PlayerTargetType.Enemy, owner.laneID, onlyActive: true, includeDying: false, laneTargetType: LaneTargetType.Targeted)
    );
    for (var i = 0; i < targetList.Count; i++)
      targetList[i].VisualImpact();
  }

  public override void Remove()
  {
    // A handle is null when Remove runs before Init has started that coroutine.
    if (mainRoutine != null)
      StopCoroutine(mainRoutine);
    if (impactFlashRoutine != null)
      StopCoroutine(impactFlashRoutine);
    if (audioClip != null)
      audioClip.Stop();
    ToggleAnimator(false);
    ResetPoolable();
    ReturnToPool();
  }
  private IEnumerator CoCleanUp(float delay)
  {
    yield return new WaitForSeconds(delay);
    ToggleAnimator(false);
    ResetPoolable();
    ReturnToPool();
  }
}
