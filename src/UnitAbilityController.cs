using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A unit's abilities: its own copies of the unit data's abilities (so AbilityMaxCountModifier
/// changes only this unit), when each last fired and how often. InvokeAbility runs a resolved
/// ability's effects, everywhere and (ActivateServer) on the master. Triggers the master sees are
/// queued in abilityQueue and sent with the unit's targets by UnitAbilityServerController.
/// </summary>
public class UnitAbilityController : MonoBehaviour
{
    public UnitController unitController { get; private set; }
    public UnitAbility[] unitAbilities { get; private set; }
    public double[] lastTimeActivated { get; private set; }
    public Queue<int> abilityQueue { get; private set; }
    public UnitAbilityServerController serverController { get; private set; }

    private int[] activationCount;

    void Awake()
    {
        serverController = GetComponent<UnitAbilityServerController>();
        abilityQueue = new Queue<int>();
        unitAbilities = new UnitAbility[0];
    }

    public void Init(UnitController unitController)
    {
        this.unitController = unitController;
        UnitAbility[] dataAbilities = InterfaceStaticData.GetUnitData(unitController.unitID).unitAbilities;
        unitAbilities = new UnitAbility[dataAbilities.Length];
        for (int i = 0; i < dataAbilities.Length; i++)
        {
            unitAbilities[i] = new UnitAbility();
            foreach (FieldInfo field in typeof(UnitAbility).GetFields())
                field.SetValue(unitAbilities[i], field.GetValue(dataAbilities[i]));
        }
        lastTimeActivated = new double[unitAbilities.Length];
        for (int i = 0; i < lastTimeActivated.Length; i++)
            lastTimeActivated[i] = NetworkSingleTon<TimeManager>.instance.networkTime;
        activationCount = new int[unitAbilities.Length];
        abilityQueue.Clear();
        serverController.Init(this);
    }

    public bool HasAbilityEffect(Type effectType)
    {
        for (int i = 0; i < unitAbilities.Length; i++)
        {
            for (int j = 0; j < unitAbilities[i].abilityEffects.Length; j++)
            {
                if (effectType.IsInstanceOfType(unitAbilities[i].abilityEffects[j]))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Master only: queues the abilities of this trigger (a dying unit only those that may act on
    /// dying), skipping those used up.
    /// </summary>
    public void Trigger(UnitAbility.TriggerType trigger)
    {
        for (int i = 0; i < unitAbilities.Length; i++)
        {
            if (unitAbilities[i].trigger == trigger && !IsUsedUp(i) && (!unitController.isDying || unitAbilities[i].canActivateOnDying))
                abilityQueue.Enqueue(i);
        }
    }

    public void InvokeAbility(QueuedAbility queuedAbility)
    {
        int index = queuedAbility.abilityIndex;
        if (unitController == null || unitController.isInPool || index >= unitAbilities.Length)
            return;
        UnitAbility ability = unitAbilities[index];
        lastTimeActivated[index] = NetworkSingleTon<TimeManager>.instance.networkTime;
        if (IsUsedUp(index) || (unitController.isDying && !ability.canActivateOnDying))
            return;
        activationCount[index]++;

        if (!string.IsNullOrEmpty(ability.unitAnimation))
            unitController.animationController.TriggerSpecificAnimation(ability.unitAnimation);

        List<UnitController> targets = queuedAbility.targetList;
        for (int i = 0; i < ability.abilityEffects.Length; i++)
        {
            ability.abilityEffects[i].Activate(unitController, targets);
            if (PlayerManager.isServer)
                ability.abilityEffects[i].ActivateServer(unitController, targets);
        }
        AbilityVFXController.Spawn(ability.visualEffect, unitController, targets, ability);
    }

    /// <summary>
    /// How far the first timed (OnTick) ability is towards firing again, 0 to 1; 0 without one.
    /// </summary>
    public float GetNextTimedAbilityValue()
    {
        for (int i = 0; i < unitAbilities.Length; i++)
        {
            if (unitAbilities[i].trigger != UnitAbility.TriggerType.OnTick)
                continue;
            float cooldown = unitAbilities[i].triggerCount;
            if (unitAbilities[i].affectedByAttSpeed)
                cooldown /= unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
            if (cooldown <= 0f)
                return 1f;
            return Mathf.Clamp01((float)(NetworkSingleTon<TimeManager>.instance.networkTime - lastTimeActivated[i]) / cooldown);
        }
        return 0f;
    }

    /// <summary>
    /// A maxCount of 0 means no limit.
    /// </summary>
    bool IsUsedUp(int index)
    {
        return unitAbilities[index].maxCount > 0 && activationCount[index] >= unitAbilities[index].maxCount;
    }
}
