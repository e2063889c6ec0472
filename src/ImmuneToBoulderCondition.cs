/*
 * Spell or ability condition with no aura and the Targeted lane rule that expires once network
 * time passes endTime, unless permanent; it holds no data beyond the base.
 */
using UnityEngine;

public class ImmuneToBoulderCondition : DestructibleCondition
{
    public ImmuneToBoulderCondition (SpellData spellData, float amount, float duration) 
        : base (spellData, amount, duration, PlayerTargetType.None, LaneTargetType.Targeted, false)
    {}

    public ImmuneToBoulderCondition(AbilityEffect abilityEffect, float amount, float duration)
        : base(abilityEffect, amount, duration, PlayerTargetType.None, LaneTargetType.Targeted, false)
    {}

    public override bool IsExpired()
    {
        return !permanent && endTime < TimeManager.instance.networkTime;
    }

}
