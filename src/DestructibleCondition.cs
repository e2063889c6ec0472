/*
 * Abstract base for timed effects on destructible units. Each records whether a spell or an
 * ability caused it, its amount, an absolute end time on the network clock, and aura targeting.
 * Subclasses decide expiry in IsExpired, and TriggerConditionEffect raises OnConditionTriggered
 * with the condition and a caller-given number.
 */
using UnityEngine;

[System.Serializable]
public abstract class DestructibleCondition
{
    public enum ConditionClasses
    {
        None = 0,
        ImmuneToBoulder,
    }
    public enum CondtionCause
    {
        None = 0,
        Spell = 1,
        Ability = 2,
    }

    public event System.Action<DestructibleCondition,int> OnConditionTriggered;

    public float amount { get; protected set; }
    public double endTime { get; protected set; }
    public bool permanent { get; protected set; }
    public UnitController owner { get; protected set; }
    public PlayerTargetType aura { get; protected set; }
    public LaneTargetType auraLane { get; protected set; }
    public bool ignoreSelf { get; protected set; }
    public SpellData spellData { get; protected set; }
    public AbilityEffect abilityEffect { get; protected set; }
    public CondtionCause conditionCause { get; protected set; }

    public DestructibleCondition (SpellData spellData, float amount, double duration, 
        PlayerTargetType aura = PlayerTargetType.None, LaneTargetType auraLane = LaneTargetType.None,
        bool ignoreSelf = false, UnitController owner = null)
    {
        this.spellData = spellData;
        this.conditionCause = CondtionCause.Spell;
        this.owner = owner;
        this.amount = amount;
        // The end time is absolute: network time 50 plus a duration of 3 gives 53.
        this.endTime = TimeManager.instance.networkTime + duration;
        // Only a duration of exactly float.MaxValue marks it permanent; endTime is still computed,
        // and the subclass expiry checks test permanent first.
        this.permanent = duration == float.MaxValue;
        this.aura = aura;
        this.auraLane = auraLane;
        this.ignoreSelf = ignoreSelf;
    }

    public DestructibleCondition(AbilityEffect abilityEffect, float amount, double duration,
        PlayerTargetType aura = PlayerTargetType.None, LaneTargetType auraLane = LaneTargetType.None,
        bool ignoreSelf = false, UnitController owner = null)
    {
        this.abilityEffect = abilityEffect;
        // Only the field for the chosen cause is set, so spellData stays null for ability
        // conditions and abilityEffect stays null for spell ones.
        this.conditionCause = CondtionCause.Ability;
        this.owner = owner;
        this.amount = amount;
        this.endTime = TimeManager.instance.networkTime + duration;
        this.permanent = duration == float.MaxValue;
        this.aura = aura;
        this.auraLane = auraLane;
        this.ignoreSelf = ignoreSelf;
    }

    public abstract bool IsExpired();

    public void TriggerConditionEffect(int i)
    {
        OnConditionTriggered.SafeInvoke(this, i);
    }
}
