/*
 * Digests one enemy unit on the server. When the owner can attack, ActivateServer picks the first
 * target that is an enemy by IsTargetPlayer, is above ground and has no AbilityTransformToTarget
 * effect, then starts CoDigest on the owner and CoIsBeingDigested on the target. CoDigest caches
 * both units' intangibleness and attack type and turns off their attacks. Once the owner reaches
 * the target along the lane, it makes both units intangible and immobile and drains the target's
 * health each tick, while EvaluateDamage watches for stop conditions. ResetOwner and ResetTarget
 * write the cached values back, stop both coroutines and unsubscribe the owner's events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AbilityEatTarget : AbilityEffect
{
    /// <summary>
    /// Base wait between health drains; CoDigest rescales it under an attack-speed condition.
    /// </summary>
    public float tickRate;
    /// <summary>
    /// Health taken from the target each tick, sent to ChangeHealth as a negative value.
    /// </summary>
    public int amount;

    /// <summary>
    /// The pair from the latest CoDigest run, which the reset and evaluation methods act on.
    /// </summary>
    UnitController owner;
    UnitController target;

    /// <summary>
    /// Read at the start of CoDigest and written back by the resets, so each unit returns to its
    /// earlier intangibleness and attack type.
    /// </summary>
    UnitIntangiblenessType cachedOwnerIntangibleness;
    UnitAttackType cachedOwnerAttackType;

    UnitIntangiblenessType cachedTargetIntangibleness;
    UnitAttackType cachedTargetAttackType;

    /// <summary>
    /// Stops both the drain loop and EvaluateDamage; ResetOwner clears it again so the next
    /// digestion starts unstopped.
    /// </summary>
    bool forceStopDigesting;

    /// <summary>
    /// Kept so that ResetOwner can stop both coroutines on the owner.
    /// </summary>
    Coroutine digestRoutine;
    Coroutine evaluateRoutine;

    System.Type converterAbilityType = typeof(AbilityTransformToTarget);

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {

    }

    /// <summary>
    /// Ends digestion on the owner's first lane change, then unsubscribes itself so it fires once
    /// per activation.
    /// </summary>
    void OnUnitChangedLane()
    {
        ForceStopDigesting();
        owner.OnLaneChange -= OnUnitChangedLane;
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {
        // CoDigest sets the owner to NoAttack, so a second activation during a digestion does
        // nothing here.
        if (owner.behaviourController.attackType != UnitAttackType.NoAttack)
        {
            for (int i = 0; i < targetList.Count; i++)
            {
                // Only the first matching target is digested, because owner, target, the cached
                // states and digestRoutine are single fields.
                if (targetList[i] != null && targetList[i] is UnitController)
                {
                    // Units with the transform effect are passed over, and the loop moves to the
                    // next candidate.
                    if (targetList[i].abilityController.HasAbilityEffect(converterAbilityType)) continue;

                    if(CoreGameTools.IsTargetPlayer(owner, targetList[i], PlayerTargetType.Enemy) == true 
                    && targetList[i].behaviourController.isUnderground == false)
                    {
                        ((SandwormAnimationController)owner.animationController).TriggerSpecificAnimation(string.Empty);
                        // Removing before adding leaves exactly one subscription, even if an
                        // earlier one was never raised.
                        owner.OnLaneChange -= OnUnitChangedLane;
                        owner.OnLaneChange += OnUnitChangedLane;
                        // The WaitForSeconds is built once and reused for every tick that has no
                        // attack-speed scaling.
                        digestRoutine = owner.StartCoroutine(CoDigest(owner, targetList[i], new WaitForSeconds(tickRate)));
                        targetList[i].StartCoroutine(CoIsBeingDigested(targetList[i]));
                        break;
                    }
                }
            }
        }
    }

    IEnumerator CoIsBeingDigested(UnitController target)
    {
        // The owner field is already set, because StartCoroutine ran CoDigest up to its first
        // yield. Both units are looked up again by network ID, and the coroutine gives up if
        // either is gone.
        UnitController thisUnit = Singleton<UnitManager>.instance.GetUnit(owner.networkID);
        UnitController targetUnit = Singleton<UnitManager>.instance.GetUnit(target.networkID);
        if (thisUnit == null || targetUnit == null) yield break;

        // Polls each frame until the owner is back in the pool, then restores the target's cached
        // state and re-enables it.
        while (!thisUnit.isInPool)
        {
            yield return null;
        }

        NetworkSingleTon<UnitNetworkController>.instance.SetIntangibleness(targetUnit.networkID, (byte)cachedTargetIntangibleness);
        NetworkSingleTon<UnitNetworkController>.instance.SetAttackType(targetUnit.networkID, (byte)cachedTargetAttackType);
        NetworkSingleTon<UnitNetworkController>.instance.SetMovementDisabled(targetUnit.networkID, false);
        NetworkSingleTon<UnitNetworkController>.instance.SetBattleDisabled(targetUnit.networkID, false);
    }

    IEnumerator CoDigest(UnitController owner, UnitController target, WaitForSeconds waitFor)
    {
        this.owner = owner;
        this.target = target;

        // Cached before the overrides below, so that the resets restore the earlier values.
        cachedOwnerIntangibleness = owner.behaviourController.intangibleness;
        cachedOwnerAttackType = owner.behaviourController.attackType;

        cachedTargetIntangibleness = target.behaviourController.intangibleness;
        cachedTargetAttackType = target.behaviourController.attackType;

        NetworkSingleTon<UnitNetworkController>.instance.SetAttackType(owner.networkID, (byte)UnitAttackType.NoAttack);
        NetworkSingleTon<UnitNetworkController>.instance.SetAttackType(target.networkID, (byte)UnitAttackType.NoAttack);
        NetworkSingleTon<UnitNetworkController>.instance.SetBattleDisabled(target.networkID, true);

        // ResetOwner removes all four subscriptions; an owner player change runs both resets.
        owner.OnRemove += ResetTarget;
        owner.OnSetPlayer += ResetTarget;
        owner.OnSetPlayer += ResetOwner;
        owner.OnLaneChange += ForceStopDigesting;

        // Waits until owner.laneT reaches maxDistance minus target.laneT; with maxDistance 100 and
        // target.laneT 30, the owner must reach 70.
        while(owner.laneT < target.lane.maxDistance - target.laneT)
        {
            yield return null;
        }

        // The owner is brought above ground here; ResetOwner sets it underground again.
        NetworkSingleTon<UnitNetworkController>.instance.SetIntangibleness(owner.networkID, (byte)UnitIntangiblenessType.Intangible);
        NetworkSingleTon<UnitNetworkController>.instance.SetMovementDisabled(owner.networkID, true);
        NetworkSingleTon<UnitNetworkController>.instance.SetIsUnderground(owner.networkID, false);

        NetworkSingleTon<UnitNetworkController>.instance.SetIntangibleness(target.networkID, (byte)UnitIntangiblenessType.Intangible);
        NetworkSingleTon<UnitNetworkController>.instance.SetMovementDisabled(target.networkID, true);

        WaitForSeconds cachedWaitForSeconds = waitFor;
        // Runs beside the drain loop and ends it through the flag or through ForceStopDigesting.
        evaluateRoutine = owner.StartCoroutine(EvaluateDamage());

        // The drain stops once health is zero or below, or when a stop is requested.
        while (target.stats.GetStatValue(DestructibleStatType.Health) > 0 && forceStopDigesting == false)
        {
            NetworkSingleTon<UnitNetworkController>.instance.ChangeHealth(owner.networkID, target.networkID, -amount);

            // Under an attack-speed condition the tick scales as the speed does: doubled speed
            // halves it.
            if (owner.conditions.GetCondition<DestructibleStatCondition>() != null && owner.conditions.GetCondition<DestructibleStatCondition>().statType == DestructibleStatType.AttackSpeed)
            {
                // Example: tickRate 1.5, a value of 1 read with false and a current value of 3
                // give a wait of 0.5.
                float modifiedTickRate = tickRate * owner.stats.GetStatValue(DestructibleStatType.AttackSpeed, false) / owner.stats.GetStatValue(DestructibleStatType.AttackSpeed);

                cachedWaitForSeconds = new WaitForSeconds(modifiedTickRate);
            }
            else cachedWaitForSeconds = waitFor;

            yield return cachedWaitForSeconds;
        }

        // ResetOwner also stops this coroutine, so execution ends here.
        ResetOwner();
        ResetTarget();
    }

    IEnumerator EvaluateDamage()
    {
        while (forceStopDigesting == false && target.stats.GetStatValue(DestructibleStatType.Health) > 0)
        {
            // The flag stops the drain loop at its next tick.
            if (owner.playerID == target.playerID)
            {
                forceStopDigesting = true;
            }

            // Keep eval here JIC for later features.
            if (target.isInPool || target.isSheltered || owner.isSheltered)
            {
                ForceStopDigesting();
                yield break;
            }

            // While the owner is frozen this loop only waits, but it still ends digestion if both
            // units come to share a player.
            while (owner.conditions.GetCondition<DestructibleFreezeCondition>() != null)
            {
                if (owner.playerID == target.playerID)
                {
                    ForceStopDigesting();
                    yield break;
                }
                yield return null;
            }

            yield return null;
        }
    }

    /// <summary>
    /// ResetOwner clears the flag again at its end.
    /// </summary>
    public void ForceStopDigesting()
    {
        forceStopDigesting = true;
        ResetOwner();
        ResetTarget();
    }

    public void ResetTarget()
    {
        NetworkSingleTon<UnitNetworkController>.instance.SetIntangibleness(target.networkID, (byte)cachedTargetIntangibleness);
        NetworkSingleTon<UnitNetworkController>.instance.SetAttackType(target.networkID, (byte)cachedTargetAttackType);
        NetworkSingleTon<UnitNetworkController>.instance.SetMovementDisabled(target.networkID, false);
        NetworkSingleTon<UnitNetworkController>.instance.SetBattleDisabled(target.networkID, false);
    }

    public void ResetOwner()
    {
        NetworkSingleTon<UnitNetworkController>.instance.SetIntangibleness(owner.networkID, (byte)cachedOwnerIntangibleness);
        NetworkSingleTon<UnitNetworkController>.instance.SetAttackType(owner.networkID, (byte)cachedOwnerAttackType);
        NetworkSingleTon<UnitNetworkController>.instance.SetMovementDisabled(owner.networkID, false);
        NetworkSingleTon<UnitNetworkController>.instance.SetIsUnderground(owner.networkID, true);

        // The null checks cover a reset that comes before either coroutine was started.
        if(digestRoutine != null) owner.StopCoroutine(digestRoutine);
        if (evaluateRoutine != null) owner.StopCoroutine(evaluateRoutine);

        owner.OnRemove -= ResetTarget;
        owner.OnSetPlayer -= ResetTarget;
        owner.OnSetPlayer -= ResetOwner;
        owner.OnLaneChange -= ForceStopDigesting;
        forceStopDigesting = false;
    }
}
