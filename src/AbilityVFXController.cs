using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the pooled effects of unit abilities and attacks. Spawn takes the effect of a
/// UnitAbility.visualEffect (or UnitData.attackVisual) from the PoolManager and starts it with
/// Init; each effect goes back to its pool by itself when it is done.
/// </summary>
public abstract class AbilityVFXController : Poolable
{
    /// <summary>
    /// The effect class of each visual effect; the kinds missing here have no effect of their own.
    /// </summary>
    private static readonly Dictionary<UnitAbility.VisualEffectType, Type> effectTypes = new Dictionary<UnitAbility.VisualEffectType, Type>
    {
        { UnitAbility.VisualEffectType.Vampire, typeof(FXVampireAbilityController) },
        { UnitAbility.VisualEffectType.Healer, typeof(FXHealerAbilityController) },
        { UnitAbility.VisualEffectType.HealerSelfGlow, typeof(FXHealerAbilityController) },
        { UnitAbility.VisualEffectType.Skeleton, typeof(FXSkeletonAbilityController) },
        { UnitAbility.VisualEffectType.Converter, typeof(FXConverterAbilityController) },
        { UnitAbility.VisualEffectType.MinotaurStartAbility, typeof(FXMinotaurAbilityGlowController) },
        { UnitAbility.VisualEffectType.MinotaurBurstAbility, typeof(FXMinotaurAbilityBurstController) },
        { UnitAbility.VisualEffectType.BomberExplodeAbility, typeof(FXBomberAbilityController) },
        { UnitAbility.VisualEffectType.NecromancerStaffGlow, typeof(FXNecromancerAbilityController) },
        { UnitAbility.VisualEffectType.NecromancerGroundGlow, typeof(FXNecromancerGlowAbility) },
        { UnitAbility.VisualEffectType.DefenderFortifyAbility, typeof(FXDefenderFortifyAbilityController) },
        { UnitAbility.VisualEffectType.ScoutSwoosh, typeof(FXScoutAbilityController) },
        { UnitAbility.VisualEffectType.Wizard, typeof(FXWizardAbilityController) },
        { UnitAbility.VisualEffectType.HealerTargetGlow, typeof(FXHealerTarget) },
        { UnitAbility.VisualEffectType.VampireSelfGlow, typeof(FXVampireSelf) },
        { UnitAbility.VisualEffectType.VampireTargetGlow, typeof(FXVampireTarget) },
        { UnitAbility.VisualEffectType.UIManaPopUp, typeof(FXUIManaPopUpController) },
        { UnitAbility.VisualEffectType.LaserbotLaser, typeof(FXLaserBotAbilityController) },
        { UnitAbility.VisualEffectType.ShieldbotAttack, typeof(FXShieldBotAttackController) },
        { UnitAbility.VisualEffectType.HydraHeadGrow, typeof(FXHydraAbilityController) },
        { UnitAbility.VisualEffectType.GargoyleFortify, typeof(FXGargoyleFortifyController) },
        { UnitAbility.VisualEffectType.SandWraithAttack, typeof(FXSandWraithAttack) },
    };

    [SerializeField]
    protected Animator anim;

    /// <summary>
    /// Starts the effect of visualEffect for the owner: of an ability when it fires (with the
    /// ability and its targets), of an attack when it starts (UnitData.attackVisual, no ability).
    /// A target glow starts on each target instead (the target is the effect's owner). Nothing
    /// for None and the kinds without an effect class.
    /// </summary>
    public static void Spawn(UnitAbility.VisualEffectType visualEffect, UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
    {
        Type type;
        if (!effectTypes.TryGetValue(visualEffect, out type))
            return;
        targetList = targetList ?? new List<UnitController>();
        if (visualEffect != UnitAbility.VisualEffectType.HealerTargetGlow && visualEffect != UnitAbility.VisualEffectType.VampireTargetGlow)
        {
            StartEffect(type, owner, targetList, unitAbility);
            return;
        }
        for (int i = 0; i < targetList.Count; i++)
            StartEffect(type, targetList[i], new List<UnitController>(), unitAbility);
    }

    private static void StartEffect(Type type, UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
    {
        // A pool of a subclass also answers (FXVampireSelf is an FXVampireTarget): the first pool wins.
        AbilityVFXController fx = (AbilityVFXController)Singleton<PoolManager>.instance.GetPoolable(type);
        if (fx == null)
            return;
        // The target glow of a vampire plays and ends through its own Init; the common one only
        // attaches it.
        if (type == typeof(FXVampireTarget))
            ((FXVampireTarget)fx).Init(owner);
        else
            fx.Init(owner, targetList, unitAbility);
    }

    protected virtual void Start()
    {
        if (!anim)
            anim = GetComponentInChildren<Animator>();
        ToggleAnimator(false);
    }

    public abstract void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility);

    protected void ToggleAnimator(bool toggle)
    {
        if (anim)
            anim.enabled = toggle;
    }

    /// <summary>
    /// World scale does not match the logical scale of the lane; the lane registered under the
    /// laneID gives it.
    /// </summary>
    public void ScaleToLane(LaneController lane)
    {
        transform.localScale = Vector3.one * LaneManager.instance.GetLane(lane.laneID).GetLogicalScaleFactor();
    }

    /// <summary>
    /// Ends the effect early and puts it back in its pool.
    /// </summary>
    public virtual void Remove()
    {
        ResetPoolable();
        ToggleAnimator(false);
        ReturnToPool();
    }
}
