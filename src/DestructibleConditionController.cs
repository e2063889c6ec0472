/*
 * Extends ConditionController so that lookups also see the aura conditions UnitManager reports for
 * the owning destructible. It also answers aura stat queries about other targets from this
 * controller's own conditions. Init has to run first, because the aura lookups and the lane checks
 * both read destructibleController.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestructibleConditionController : ConditionController
{
    protected IDestructibleController destructibleController;

    public DestructibleConditionController(){}

    public void Init(IDestructibleController destructibleController)   
    {
        this.destructibleController = destructibleController;

        base.Init();
    }

    /// <summary>
    /// Own conditions win; otherwise the first aura condition is returned, or null when neither
    /// exists.
    /// </summary>
    public override T GetCondition<T>()
    {
        T result = base.GetCondition<T>();

        if(result != null)
            return result;

        var unitConditions = UnitManager.instance.GetAuraConditions<T>(destructibleController);
        if(unitConditions.Count > 0)
            return unitConditions[0];

        return null;
    }

    /// <summary>
    /// Own conditions come first, then aura ones; duplicates are not removed.
    /// </summary>
    public override List<T> GetConditions<T>()
    {
        List<T> result = new List<T>();
        result.AddRange(base.GetConditions<T>());

        result.AddRange(UnitManager.instance.GetAuraConditions<T>(destructibleController));

        return result;
    }

    public override DestructibleCondition GetCondition(System.Type conditionType)
    {
        DestructibleCondition result = base.GetCondition(conditionType);

        if(result != null)
            return result;

        var unitConditions = UnitManager.instance.GetAuraConditions(conditionType, destructibleController);
        if(unitConditions.Count > 0)
            return unitConditions[0];

        return null;
    }

    /// <summary>
    /// A condition matches when it is a stat condition, its aura covers the target's player, its
    /// lane rule covers the target's lane, the ignoreSelf rule lets the target through, and its
    /// statType equals the one asked for.
    /// </summary>
    public bool HasStatAura(IDestructibleController target, DestructibleStatType statType)
    {
        for(int i = 0; i < conditions.Count; i++)
        {
            if(conditions[i] is DestructibleStatCondition &&
                CoreGameTools.IsTargetPlayer(destructibleController, target, ((DestructibleStatCondition)conditions[i]).aura) &&
                CoreGameTools.IsLaneTarget(destructibleController.laneID, target.laneID, conditions[i].auraLane))
            {
                if(!((DestructibleStatCondition)conditions[i]).ignoreSelf || target!=destructibleController)
                    if(((DestructibleStatCondition)conditions[i]).statType == statType)
                        return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns amount minus 1 of the first matching condition rather than a sum, so an amount of
    /// 1.25 gives 0.25; with no match, total stays 0.
    /// </summary>
    public float GetAuraAmount(IDestructibleController target, DestructibleStatType statType)
    {
        float total = 0;
        for(int i = 0; i < conditions.Count; i++)
        {
            if(conditions[i] is DestructibleStatCondition &&
               CoreGameTools.IsTargetPlayer(destructibleController, target, ((DestructibleStatCondition)conditions[i]).aura) &&
               CoreGameTools.IsLaneTarget(destructibleController.laneID, target.laneID, ((DestructibleStatCondition)conditions[i]).auraLane))
            {
                if(target != destructibleController || !((DestructibleStatCondition)conditions[i]).ignoreSelf)
                    if(((DestructibleStatCondition)conditions[i]).statType == statType)
                        return conditions[i].amount - 1;
            }
        }

        return total;
    }
}
