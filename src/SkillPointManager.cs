using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillPointManager : MonoBehaviour
{
    /// <summary>
    /// Null until Init runs; every getter except GetDefaultModifier then throws on access.
    /// </summary>
    public SkillPointData[] activeSkillPoints { get; private set; }

    private PlayerController player;

    /// <summary>
    /// Retrieves and initializes current set of SP based on skill trees and levels.
    /// </summary>
    public void Init(PlayerController player)
    {
        this.player = player;
        GetActiveSkillPoints();
    }

    /// <summary>
    /// Returns a collection of the skill points that match the specified type.
    /// </summary>
    public List<T> GetSkillPoints<T>() where T : SkillPointData
    {
        List<T> targetSkills = new List<T>();

        // Subclasses also match T, because of the "is" check.
        for (int i = 0; i < activeSkillPoints.Length; i++)
        {
            if (activeSkillPoints[i] is T)
            {
                targetSkills.Add((T)activeSkillPoints[i]);
            }
        }
        return targetSkills;
    }

    /// <summary>
    /// Gets the value of a default modifier given it's target type. 
    /// </summary>
    public float GetDefaultModifier(SPDefaultModifierData.SPModifierType modifierType)
    {
        if (activeSkillPoints == null)
        {
            ExtensionMethods.LogError("Cannot find skill: " + modifierType, null);
            return 0;
        }

        // Matching modifiers are summed, so two skills of the same type stack, e.g. 5 and -2 give
        // 3.
        float value = 0;

        for (int i = 0; i < activeSkillPoints.Length; i++)
        {
            if (activeSkillPoints[i] is SPDefaultModifierData && ((SPDefaultModifierData)activeSkillPoints[i]).type == modifierType)
            {
                value += ((SPDefaultModifierData)activeSkillPoints[i]).modifier;
            }
        }
        return value;
    }

    /// <summary>
    ///  Gets the modifier for a unit's hp value.
    /// </summary>
    public int GetUnitHPModifier(int unitID)
    {
        int value = 0;

        for (int i = 0; i < activeSkillPoints.Length; i++)
        {
            if (activeSkillPoints[i] is SPUnitHPData && ((SPUnitHPData)activeSkillPoints[i]).unit.orbID == unitID)
            {
                value += ((SPUnitHPData)activeSkillPoints[i]).hpModifier;
            }
        }
        return value;
    }

    /// <summary>
    ///  Gets the modifier for an orb's cost.
    /// </summary>
    public int GetOrbCost(OrbType orbType, int orbID)
    {
        // Returns only the change to add to the base cost, not the final cost; orbType decides
        // which data class counts.
        int value = 0;

        for (int i = 0; i < activeSkillPoints.Length; i++)
        {
            if (orbType == OrbType.Unit && activeSkillPoints[i] is SPUnitCostData && ((SPUnitCostData)activeSkillPoints[i]).unit.orbID == orbID)
            {
                value += ((SPUnitCostData)activeSkillPoints[i]).costModifier;
            }
            if (orbType == OrbType.Spell && activeSkillPoints[i] is SPSpellCostData && ((SPSpellCostData)activeSkillPoints[i]).spell.orbID == orbID)
            {
                value += ((SPSpellCostData)activeSkillPoints[i]).costModifier;
            }
        }
        return value;
    }

    /// <summary>
    /// Gets the stat amount modifier for a given spell.
    /// </summary>
    public float GetSpellStatChangeAmount(int spellID)
    {
        float value = 0;

        for (int i = 0; i < activeSkillPoints.Length; i++)
        {
            if (activeSkillPoints[i] is SPSpellStatAmountData && ((SPSpellStatAmountData)activeSkillPoints[i]).spell.orbID == spellID)
            {
                value += ((SPSpellStatAmountData)activeSkillPoints[i]).amountModifier;
            }
        }
        return value;
    }

    /// <summary>
    /// Gets the stat duration modifier for a give spell.
    /// </summary>
    public float GetSpellStatChangeDuration(int spellID)
    {
        float value = 0;

        for (int i = 0; i < activeSkillPoints.Length; i++)
        {
            if (activeSkillPoints[i] is SPSpellStatDurationData && ((SPSpellStatDurationData)activeSkillPoints[i]).spell.orbID == spellID)
            {
                value += ((SPSpellStatDurationData)activeSkillPoints[i]).durationModifier;
            }
        }
        return value;
    }

    /// <summary>
    /// Gets the target amount modifier for a given spell.
    /// </summary>
    public int GetSpellTargetCount(int spellID)
    {
        int value = 0;

        for (int i = 0; i < activeSkillPoints.Length; i++)
        {
            if (activeSkillPoints[i] is SPSpellTargetCountData && ((SPSpellTargetCountData)activeSkillPoints[i]).spell.orbID == spellID)
            {
                value += ((SPSpellTargetCountData)activeSkillPoints[i]).targetAmountModifier;
            }
        }
        return value;
    }

    /// <summary>
    /// Iterates through the known skill trees, gets equipped SP data and sets it to local variable.
    /// </summary>
    private void GetActiveSkillPoints()
    {
        // Each entry is the player's choice within the group of the same index.
        if (player.settings.skillPoints.Length == 0)
        {
            activeSkillPoints = new SkillPointData[0];
            return;
        }

        List<SkillPointData> tempCardData = new List<SkillPointData>();

        for (int i = 0; i < player.settings.skillPoints.Length; i++)
        {
            // Entries past the known groups are ignored, so older or longer settings stay
            // harmless.
            if (i < InterfaceStaticData.skillPointGroups.Length)
            {
                // Only choices 0 and 1 are taken; any other value leaves that group with no active
                // skill.
                if (player.settings.skillPoints[i] == 0 || player.settings.skillPoints[i] == 1)
                {
                    tempCardData.Add(InterfaceStaticData.skillPointGroups[i].skillPoints[(int)player.settings.skillPoints[i]]);
                }
            }
        }

        activeSkillPoints = tempCardData.ToArray();
    }
}
