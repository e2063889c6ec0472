using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The timed conditions on a lane (a component of the lane prefab) or, through its subclass
/// DestructibleConditionController, on a unit. Lookups by type match subclasses too, so a freeze
/// lookup also finds roots and stuns. ManualUpdate drops what has expired on network time.
/// </summary>
public class ConditionController : MonoBehaviour
{
    protected List<DestructibleCondition> conditions = new List<DestructibleCondition>();

    public event Action<DestructibleCondition> OnConditionAdded;
    public event Action<DestructibleCondition> OnConditionRemoved;

    /// <summary>
    /// Starts empty; a pooled owner calls it again for its next life.
    /// </summary>
    public void Init()
    {
        conditions.Clear();
    }

    public virtual T GetCondition<T>() where T : DestructibleCondition
    {
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i] is T)
                return (T)conditions[i];
        }
        return null;
    }

    public virtual List<T> GetConditions<T>() where T : DestructibleCondition
    {
        List<T> result = new List<T>();
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i] is T)
                result.Add((T)conditions[i]);
        }
        return result;
    }

    public virtual DestructibleCondition GetCondition(Type conditionType)
    {
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditionType.IsInstanceOfType(conditions[i]))
                return conditions[i];
        }
        return null;
    }

    public DestructibleStatCondition GetStatCondition(DestructibleStatType statType)
    {
        for (int i = 0; i < conditions.Count; i++)
        {
            DestructibleStatCondition statCondition = conditions[i] as DestructibleStatCondition;
            if (statCondition != null && statCondition.statType == statType)
                return statCondition;
        }
        return null;
    }

    public List<DestructibleCondition> GetAllConditions()
    {
        return conditions;
    }

    public void AddCondition(DestructibleCondition condition)
    {
        conditions.Add(condition);
        if (OnConditionAdded != null)
            OnConditionAdded(condition);
    }

    /// <summary>
    /// Removes the conditions of exactly this type (not its subclasses).
    /// </summary>
    public void RemoveConditions(Type conditionType)
    {
        for (int i = conditions.Count - 1; i >= 0; i--)
        {
            if (conditions[i].GetType() == conditionType)
                Remove(i);
        }
    }

    public void ManualUpdate()
    {
        for (int i = conditions.Count - 1; i >= 0; i--)
        {
            if (i < conditions.Count && conditions[i].IsExpired())
                Remove(i);
        }
    }

    void Remove(int index)
    {
        DestructibleCondition condition = conditions[index];
        conditions.RemoveAt(index);
        if (OnConditionRemoved != null)
            OnConditionRemoved(condition);
    }
}
