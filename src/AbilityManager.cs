/*
 * Singleton that holds unit abilities waiting to resolve. QueueAbility resolves non-queueable
 * abilities at once and stores the rest. ResolveAbilities runs the stored ones in arrival order
 * and empties the list, and RemoveAbilitiesForUnit drops a unit's pending abilities before that
 * happens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AbilityManager : Singleton<AbilityManager> {
    private List<QueuedAbility> queuedAbilityList = new List<QueuedAbility>();

    public void QueueAbility(UnitController owner, int abilityIndex, byte[] targets) {
        // Abilities that are not queueable resolve at once; the others wait for ResolveAbilities.
        if (!GetAbilityByIndex(owner, abilityIndex).isQueueable)
            new QueuedAbility(owner, abilityIndex, targets).Resolve();
        else
            queuedAbilityList.Add(new QueuedAbility(owner, abilityIndex, targets));
    }

    private UnitAbility GetAbilityByIndex(UnitController owner, int idx) {
        // The index is read from the owner's unit data ability list, so it must be in range for
        // that unit.
        return Singleton<StaticDataManager>.instance.GetUnitData(owner.unitID).unitAbilities[idx];
    }

    public void ResolveAbilities() {
        for (int n = 0; n < queuedAbilityList.Count; n++) {
            queuedAbilityList[n].Resolve();
        }

        // Cleared after the loop, so each stored ability resolves once per call.
        queuedAbilityList.Clear();
    }

    public void RemoveAbilitiesForUnit(byte unitNetworkID) {
        // Walks backward so that RemoveAt does not shift entries that are still to be checked.
        for (int n = queuedAbilityList.Count - 1; n >= 0; n--) {
            if (queuedAbilityList[n].owner.networkID == unitNetworkID)
                queuedAbilityList.RemoveAt(n);
        }
    }

    private int GetAbilityIndex(Type abilityType) {
        ExtensionMethods.LogError("Cannot find ability index for ability type: " + abilityType, null);
        return -1;
    }
}
