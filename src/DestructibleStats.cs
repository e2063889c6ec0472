using System.Collections.Generic;

/// <summary>
/// The stats of a destructible: its base entities, and for units the stat conditions on it, the
/// auras other units project onto it and the stat conditions of its lane. Adds are summed onto the
/// base first, then the multipliers apply; a condition that disables the stat makes it 0.
/// </summary>
public class DestructibleStats
{
    protected IDestructibleController destructibleController;
    protected DestructibleStatsEntity[] entities;

    public virtual void Init(IDestructibleController destructibleController)
    {
        this.destructibleController = destructibleController;
    }

    public float GetStatValue(DestructibleStatType statType, bool withModifiers = true)
    {
        float value = 0f;
        for (int i = 0; i < entities.Length; i++)
        {
            if (entities[i] != null && entities[i].statType == statType)
            {
                value = entities[i].value;
                break;
            }
        }

        UnitController unit = destructibleController as UnitController;
        if (!withModifiers || unit == null || unit.conditions == null)
            return value;

        List<DestructibleStatCondition> modifiers = new List<DestructibleStatCondition>();
        // The unit's own conditions; its aura conditions reach it through the aura lookup, which
        // honours ignoreSelf.
        List<DestructibleCondition> own = unit.conditions.GetAllConditions();
        for (int i = 0; i < own.Count; i++)
        {
            if (own[i] is DestructibleStatCondition && own[i].aura == PlayerTargetType.None)
                modifiers.Add((DestructibleStatCondition)own[i]);
        }
        modifiers.AddRange(Singleton<UnitManager>.instance.GetAuraConditions<DestructibleStatCondition>(unit));
        // A lane condition reaches the units its caster targets (all units when it names no side).
        if (unit.lane != null)
        {
            List<DestructibleStatCondition> lane = unit.lane.conditionController.GetConditions<DestructibleStatCondition>();
            for (int i = 0; i < lane.Count; i++)
            {
                if (lane[i].aura == PlayerTargetType.None || lane[i].sender == null || CoreGameTools.IsTargetPlayer(lane[i].sender.playerID, unit.playerID, lane[i].aura))
                    modifiers.Add(lane[i]);
            }
        }

        float add = 0f;
        float multiply = 1f;
        for (int i = 0; i < modifiers.Count; i++)
        {
            if (modifiers[i].statType != statType)
                continue;
            if (modifiers[i].disable)
                return 0f;
            if (modifiers[i].blendMode == StatBlendMode.Add)
                add += modifiers[i].amount;
            else
                multiply *= modifiers[i].amount;
        }
        return UnityEngine.Mathf.Max(0f, (value + add) * multiply);
    }
}
