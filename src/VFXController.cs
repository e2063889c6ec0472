using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the unit's and the lane's sustain effects: one VFXCondition a kind of condition, shown
/// (taken from its pool) while a condition of that kind is on the owner, by its own list or by
/// another unit's aura, and put back when the last one is gone. A condition's
/// TriggerConditionEffect reaches its effect.
/// </summary>
public abstract class VFXController : MonoBehaviour
{
    /// <summary>
    /// The owner unit; null on a lane.
    /// </summary>
    public UnitController unitController { get; protected set; }

    protected VFXCondition[] vfxConditions = new VFXCondition[0];

    private readonly List<DestructibleCondition> triggerSources = new List<DestructibleCondition>();

    /// <summary>
    /// Brings every sustain effect in line with the conditions on the owner now: its own and
    /// those of other units' auras that reach it.
    /// </summary>
    protected void UpdateConditionEffects(List<DestructibleCondition> own, List<DestructibleCondition> aura)
    {
        for (int i = 0; i < vfxConditions.Length; i++)
        {
            VFXCondition vfx = vfxConditions[i];
            bool hasOwn = Matches(vfx, own);
            bool hasAura = Matches(vfx, aura);
            if (hasOwn && !vfx.isActive)
                vfx.Activate(this, false, vfx.sender);
            else if (!hasOwn && vfx.isActive)
                vfx.Deactivate(this, false);
            if (hasAura && !vfx.isAuraActive)
                vfx.Activate(this, true, vfx.sender);
            else if (!hasAura && vfx.isAuraActive)
                vfx.Deactivate(this, true);
        }

        for (int i = triggerSources.Count - 1; i >= 0; i--)
        {
            if (!own.Contains(triggerSources[i]))
            {
                triggerSources[i].OnConditionTriggered -= OnConditionTriggered;
                triggerSources.RemoveAt(i);
            }
        }
        for (int i = 0; i < own.Count; i++)
        {
            if (!triggerSources.Contains(own[i]))
            {
                own[i].OnConditionTriggered += OnConditionTriggered;
                triggerSources.Add(own[i]);
            }
        }
    }

    /// <summary>
    /// Ends every sustain effect shown at once (the owner goes away). An effect not shown is left
    /// alone: its VFXCondition may still name one it gave back, now shown for someone else.
    /// </summary>
    public void ForceRemoveSpell()
    {
        for (int i = 0; i < vfxConditions.Length; i++)
        {
            if (vfxConditions[i].isActive || vfxConditions[i].isAuraActive)
                vfxConditions[i].ForceRemoveSpell();
        }
        for (int i = 0; i < triggerSources.Count; i++)
            triggerSources[i].OnConditionTriggered -= OnConditionTriggered;
        triggerSources.Clear();
    }

    private void OnConditionTriggered(DestructibleCondition condition, int effectIndex)
    {
        for (int i = 0; i < vfxConditions.Length; i++)
        {
            if (IsOfKind(vfxConditions[i], condition))
                vfxConditions[i].TriggerConditionEffect(effectIndex);
        }
    }

    private static bool Matches(VFXCondition vfx, List<DestructibleCondition> conditions)
    {
        for (int i = 0; i < conditions.Count; i++)
        {
            if (IsOfKind(vfx, conditions[i]))
                return true;
        }
        return false;
    }

    /// <summary>
    /// The exact condition type (a stun is a freeze too, but has its own effect); a stat
    /// condition also by its stat.
    /// </summary>
    private static bool IsOfKind(VFXCondition vfx, DestructibleCondition condition)
    {
        if (condition.GetType() != vfx.conditionType)
            return false;
        VFXStatCondition statVFX = vfx as VFXStatCondition;
        return statVFX == null || ((DestructibleStatCondition)condition).statType == statVFX.statType;
    }
}
