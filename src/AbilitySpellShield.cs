/*
 * Gives the owner a spell-shield condition lasting float.MaxValue. It then strips freeze and root
 * conditions from every unit UnitManager returns for the aura player and lane types.
 */
using System.Collections.Generic;

public class AbilitySpellShield : AbilityEffect
{
    public PlayerTargetType immuneTo;

    public PlayerTargetType aura;
    public LaneTargetType auraLane;
    public bool ignoreSelf;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        // The condition also carries the immunity, aura and ignoreSelf settings.
        owner.conditions.AddCondition(new DestructibleSpellShieldCondition(this, 1, float.MaxValue, immuneTo, aura, auraLane, ignoreSelf, owner));

        List<UnitController> units = Singleton<UnitManager>.instance.GetUnits(owner.playerID, aura, owner.laneID, true, true, auraLane);

        for (int i = 0; i < units.Count; i++)
        {
            units[i].conditions.RemoveConditions(typeof(DestructibleFreezeCondition));
            units[i].conditions.RemoveConditions(typeof(DestructibleRootCondition));
        }
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {

    }
}
