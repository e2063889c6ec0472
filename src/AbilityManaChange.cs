using System.Collections.Generic;

/// <summary>
/// Gives the owner's player mana (or takes it when negative). An ancient unit's amount grows with
/// its owner's ancient upgrade level, like its other stats.
/// </summary>
public class AbilityManaChange : AbilityEffect
{
    public int amount;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {
        int change = amount;
        UnitData unitData = InterfaceStaticData.GetUnitData(owner.unitID);
        if (unitData.orbIsAncient)
            change = (int)unitData.ModifyStatValueBasedOnLevel(owner.player.settings.ancientUnitUpgrade, DestructibleStatType.ManaPrAttack, change);
        NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(owner.playerID, change, PlayerStatType.Mana, owner.laneID, true);
    }
}
