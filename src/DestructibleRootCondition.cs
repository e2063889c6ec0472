/*
 * Freeze condition with the same constructors and the same time-based expiry; only its type
 * differs.
 */
using UnityEngine;

public class DestructibleRootCondition : DestructibleFreezeCondition
{
    public DestructibleRootCondition(SpellData spellData, float amount, float duration) : base(spellData, amount, duration)
    {}

    public DestructibleRootCondition(AbilityEffect abilityEffect, float amount, float duration) : base(abilityEffect, amount, duration)
    {}

    public override bool IsExpired()
    {
        return !permanent && endTime < TimeManager.instance.networkTime;
    }
}
