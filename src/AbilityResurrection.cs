/*
 * Activation sets the owner's health to the Health stat from its static unit data, and the cast to
 * int drops any fraction; the server side does nothing.
 */
using System.Collections.Generic;

public class AbilityResurrection : AbilityEffect
{
    public int numberOfResurrections = 3;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        owner.SetHealth((int)InterfaceStaticData.GetUnitData(owner.unitID).GetStatValue(DestructibleStatType.Health));
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {

    }
}
