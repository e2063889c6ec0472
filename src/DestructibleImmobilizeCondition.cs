/*
 * Ability condition on one target unit that ends when its owner turns inactive, when its time runs
 * out, or when the target leaves the lane it held at creation.
 */
using UnityEngine;

public class DestructibleImmobilizeCondition : DestructibleCondition
{
    private int startingLaneID;
    private UnitController target;

    public DestructibleImmobilizeCondition(UnitController target, AbilityEffect abilityEffect, float amount, float duration, UnitController owner)
        : base(abilityEffect, amount, duration, PlayerTargetType.None, LaneTargetType.Targeted, false)
    {
        this.owner = owner;
        this.target = target;
        startingLaneID = target.laneID;
    }

    public override bool IsExpired()
    {
        // A null owner skips the owner test.
        return (owner != null && !owner.isActive) || (!permanent && endTime < TimeManager.instance.networkTime) || startingLaneID != target.laneID;
    }
}
