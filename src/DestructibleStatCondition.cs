/*
 * Stat modifier that keeps a stat type, a blend mode, a disable flag, a sender, and flags for
 * caching and visual effects. DestructibleConditionController reads its aura, auraLane,
 * ignoreSelf, statType and amount when answering aura stat queries.
 */
using UnityEngine;

[System.Serializable]
public class DestructibleStatCondition : DestructibleCondition
{
    /// <summary>
    /// When omitted, sender, cacheCondition and enableVisualEffect default to null, false and true.
    /// </summary>
    public DestructibleStatCondition(SpellData spellData, float amount, bool disable, float duration,
        DestructibleStatType statType,  PlayerTargetType aura, LaneTargetType auraLane, bool ignoreSelf,
        UnitController owner, StatBlendMode blendMode, PlayerController sender = null, bool cacheCondition = false, bool enableVisualEffect = true)
        : base(spellData, amount, duration, aura, auraLane, ignoreSelf, owner)
    {
        this.statType = statType;
        this.disable = disable;
        this.blendMode = blendMode;
        this.sender = sender;
        this.cacheCondition = cacheCondition;
        this.enableVisualEffect = enableVisualEffect;
    }

    /// <summary>
    /// Aura, auraLane and ignoreSelf are passed to the base from this constructor.
    /// </summary>
    public DestructibleStatCondition(AbilityEffect abilityEffect, float amount, bool disable, float duration,
        DestructibleStatType statType, PlayerTargetType aura, LaneTargetType auraLane, bool ignoreSelf,
        StatBlendMode blendMode, PlayerController sender = null, bool cacheCondition = false, bool enableVisualEffect = true)
           : base(abilityEffect, amount, duration, aura, auraLane, ignoreSelf)
    {
        // Unlike the spell constructor, this one takes no owner, so owner stays null for
        // ability-caused stat conditions.
        this.statType = statType;
        this.disable = disable;
        this.blendMode = blendMode;
        this.sender = sender;
        this.cacheCondition = cacheCondition;
        this.enableVisualEffect = enableVisualEffect;
    }

    public DestructibleStatType statType { get; protected set; }
    public bool disable { get; protected set; }
    public StatBlendMode blendMode { get; protected set; }
    public PlayerController sender { get; protected set; }
    public bool cacheCondition { get; protected set; }
    public bool enableVisualEffect { get; protected set; }

    public override bool IsExpired()
    {
        // Expires strictly after endTime, so it is still active at an equal network time;
        // permanent ones never expire here.
        return !permanent && endTime < TimeManager.instance.networkTime;
    }
}
