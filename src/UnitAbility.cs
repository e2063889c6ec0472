/// <summary>
/// Configuration for one unit ability: the trigger that fires it, limits such as maxCount and
/// triggerCount, timing, visuals and the AbilityEffect list it runs. AbilityTriggerTypes tags
/// affectedByAttSpeed with OnTick and triggerCount with OnHealthBelow and OnTick. Both nested enums
/// are byte-based, so inserting or reordering members shifts the values of those that follow.
/// abilityEffects starts as an empty array, not null, and referenceName and unitAnimation start as
/// empty strings.
/// </summary>
public class UnitAbility
{
    public TriggerType trigger;
    public string referenceName = string.Empty;
    public bool ignoreSelf;

    [AbilityTriggerTypes(TriggerType.OnTick)]
    public bool affectedByAttSpeed;

    public int maxCount;
    public bool canActivateOnDying;
    public float abilityDelay;
    public VisualEffectType visualEffect;

    public bool isQueueable;

    [AbilityTriggerTypes(TriggerType.OnHealthBelow, TriggerType.OnTick)]
    public float triggerCount = 1;

    public string unitAnimation = string.Empty;

    public bool responsibleForAudio = true;
    public AbilityEffect[] abilityEffects = new AbilityEffect[0];

    public enum TriggerType : byte
    {
        OnSpawn,
        OnEnterCombat,
        OnDealDamage,
        OnTakeDamage,
        OnEnterTowerZone,
        OnLeaveTowerZone,
        OnKill,
        OnDeath,
        OnEnterEnemyCollider,
        OnTap,
        OnUnitDeath,
        OnFriendlyUnitDeath,
        OnEnemyUnitDeath,
        OnTick,
        OnHealthBelow,
        OnBeginAttack,
        OnExitCombat,
        OnExitEnemyCollider,
        OnFriendlyTakeDamage,
        OnEnemyTakeDamage
    }

    public enum VisualEffectType : byte
    {
        None,
        Vampire,
        Healer,
        LightningElemental,
        Berserker,
        Skeleton,
        Converter,
        MinotaurStartAbility,
        MinotaurBurstAbility,
        BomberExplodeAbility,
        NecromancerStaffGlow,
        DefenderFortifyAbility,
        ScoutSwoosh,
        Wizard,
        NecromancerGroundGlow,
        HealerSelfGlow,
        HealerTargetGlow,
        VampireSelfGlow,
        VampireTargetGlow,
        UIManaPopUp,
        LaserbotLaser,
        ShieldbotAttack,
        HydraHeadGrow,
        GargoyleFortify,
        SandWraithAttack
    }

}
