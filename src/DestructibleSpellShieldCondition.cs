/*
 * Condition that stores immuneTarget, a player relation, and uses CanBeActivated to decide whether
 * it applies to a cast from a given caster against a given owner.
 */
using UnityEngine;

public class DestructibleSpellShieldCondition : DestructibleCondition
{
    public PlayerTargetType immuneTarget { get; private set; }

    /// <summary>
    /// Both constructors forward aura, lane rule and ignoreSelf to the base, unlike the fixed
    /// no-aura setup of most conditions here.
    /// </summary>
    public DestructibleSpellShieldCondition(SpellData spellData,
        float amount, float duration, PlayerTargetType immuneTarget,  
        PlayerTargetType aura = PlayerTargetType.None, LaneTargetType laneAura = LaneTargetType.None,
        bool ignoreSelf = false, UnitController owner = null)
        : base(spellData, amount, duration, aura, laneAura, ignoreSelf, owner)
    {
        this.immuneTarget = immuneTarget;
    }

    public DestructibleSpellShieldCondition(AbilityEffect abilityEffect,
        float amount, float duration, PlayerTargetType immuneTarget,
        PlayerTargetType aura = PlayerTargetType.None, LaneTargetType laneAura = LaneTargetType.None,
        bool ignoreSelf = false, UnitController owner = null)
        : base(abilityEffect, amount, duration, aura, laneAura, ignoreSelf, owner)
    {
        this.immuneTarget = immuneTarget;
    }

    public bool CanBeActivated(PlayerController caster, SpellData spellData, PlayerController owner)
    {
        // Targeted spells target units instead of players, so skip the immune if these spells are coming from units.
        if(spellData is UnitSpellData &&
           ((UnitSpellData)spellData).HasEffect<SpellEffectMove>())
        {
            return true;
        }
        // For other spells, the result is whether the caster-owner relation matches immuneTarget.
        return CoreGameTools.IsTargetPlayer(caster.playerID, owner.playerID, immuneTarget);
    }

    public override bool IsExpired()
    {
        // Never expires by time: endTime, permanent and duration play no part.
        return false;
    }
}
