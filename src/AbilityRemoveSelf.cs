/*
 * On the server, asks UnitNetworkController to remove the owning unit by its network ID; the
 * client-side Activate does nothing.
 */
using System.Collections.Generic;

public class AbilityRemoveSelf : AbilityEffect
{
    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {
        NetworkSingleTon<UnitNetworkController>.instance.RemoveUnit(owner.networkID, false);
    }
}
