using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit's sustain effects (a child of the unit; UnitController calls Init each life and
/// ManualUpdate each frame): freeze, stun tint, the web of roots, the death march's spell shield and
/// the fast-run marker, while the unit has such a condition or stands in such an aura. Everything
/// ends when the unit is removed.
/// </summary>
public class UnitVFXController : VFXController
{
    private readonly List<DestructibleCondition> auraConditions = new List<DestructibleCondition>();
    private readonly List<Type> conditionTypes = new List<Type>();

    void Awake()
    {
        vfxConditions = new VFXCondition[]
        {
            new VFXCondition(typeof(DestructibleFreezeCondition), typeof(SpellFXFreezeSustainController)),
            new VFXCondition(typeof(DestructibleStunCondition), typeof(SpellFXStunConditionController)),
            new VFXCondition(typeof(DestructibleRootCondition), typeof(SpellFXSpiderWebController)),
            new VFXCondition(typeof(DestructibleSpellShieldCondition), typeof(SpellFXDeathMarchSustainController)),
            new VFXStatCondition(typeof(SpellFXFastRunController), DestructibleStatType.MovementSpeed)
        };
        for (int i = 0; i < vfxConditions.Length; i++)
        {
            if (!conditionTypes.Contains(vfxConditions[i].conditionType))
                conditionTypes.Add(vfxConditions[i].conditionType);
        }
    }

    public void Init(UnitController unitController)
    {
        this.unitController = unitController;
        // UnitController drops its OnRemove listeners with each life, so this is added each Init.
        unitController.OnRemove += ForceRemoveSpell;
    }

    public void ManualUpdate()
    {
        if (unitController == null || unitController.isInPool)
            return;
        auraConditions.Clear();
        for (int i = 0; i < conditionTypes.Count; i++)
            auraConditions.AddRange(UnitManager.instance.GetAuraConditions(conditionTypes[i], unitController));
        UpdateConditionEffects(unitController.conditions.GetAllConditions(), auraConditions);
    }
}
