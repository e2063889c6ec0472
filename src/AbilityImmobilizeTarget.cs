/*
 * Gives every above-ground unit that UnitManager selects, by the owner's player, lane and the
 * configured target types, an immobilize condition and a tangibleness condition, both with the
 * same duration.
 */
using System.Collections.Generic;

public class AbilityImmobilizeTarget : AbilityEffect
{
    public PlayerTargetType targetType;
    public LaneTargetType laneTarget;
    public float duration;
    public bool isPermanent;
    public UnitIntangiblenessType newTangiblenes;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        List<UnitController> units = Singleton<UnitManager>.instance.GetUnits(owner.playerID, targetType, owner.laneID, true, true, laneTarget);

        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].behaviourController.isUnderground == false)
            {
                // With isPermanent set, both conditions get float.MaxValue as their duration
                // instead of duration.
                units[i].conditions.AddCondition(new DestructibleImmobilizeCondition(units[i], this, 0, isPermanent ? float.MaxValue : duration, owner));
                units[i].conditions.AddCondition(new DestructibleTangiblenessCondition(this, 0, isPermanent ? float.MaxValue : duration, owner, units[i], newTangiblenes));
            }
        }
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {

    }
}
