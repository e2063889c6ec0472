using UnityEngine;

/// <summary>
/// Ability condition that sets the receiver's intangibleness when constructed, and puts back the
/// earlier value once it finds itself expired.
/// </summary>
public class DestructibleTangiblenessCondition : DestructibleCondition
{
    UnitIntangiblenessType cachedTangibleness;
    UnitController receiver;

    public DestructibleTangiblenessCondition(AbilityEffect abilityEffect,
        float amount, float duration, UnitController owner, UnitController receiver,
        UnitIntangiblenessType tangibleness  )
        : base(abilityEffect, amount, duration, PlayerTargetType.None, LaneTargetType.Targeted, false)
    {
        this.owner = owner;
        this.receiver = receiver;
        cachedTangibleness = receiver.behaviourController.intangibleness;
        receiver.behaviourController.SetIntangibleness(tangibleness);
    }

    public override bool IsExpired()
    {
        // Restoring happens inside IsExpired, so it waits for the next poll, and each poll after
        // expiry sets the cached value again.
        var expired = (owner != null && !owner.isActive) || (!permanent && endTime < TimeManager.instance.networkTime);
        if(expired)
                receiver.behaviourController.SetIntangibleness(cachedTangibleness);

        return expired;
    }
}
