/*
 * Spell or ability condition with no aura and the Targeted lane rule that expires once network
 * time passes endTime, unless it is permanent; root and stun conditions derive from it.
 */
using UnityEngine;

public class DestructibleFreezeCondition : DestructibleCondition
{
    public DestructibleFreezeCondition (SpellData spellData, float amount, float duration)
        : base(spellData, amount, duration, PlayerTargetType.None, LaneTargetType.Targeted, false)
    {
    }

    public DestructibleFreezeCondition(AbilityEffect abilityEffect, float amount, float duration)
        : base(abilityEffect, amount, duration, PlayerTargetType.None, LaneTargetType.Targeted, false)
    {
    }

    public override bool IsExpired()
    {
        return !permanent && endTime < TimeManager.instance.networkTime;
    }
}
