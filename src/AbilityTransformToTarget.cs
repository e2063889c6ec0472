/*
 * On the server, handles the first UnitController in targetList and then removes the owner. A
 * target without this effect is moved to the owner's player. A target that has this effect is
 * removed instead, and only when the owner's player is local.
 */
using System.Collections.Generic;

public class AbilityTransformToTarget : AbilityEffect
{
    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {
        // An empty list is logged as an error and nothing else happens.
        if(targetList.Count == 0)
        {
            ExtensionMethods.LogError("No targets");
            return;
        }

        for (int i = 0; i < targetList.Count; i++)
        {
            if(targetList[i] is UnitController)
            {
                if (!targetList[i].abilityController.HasAbilityEffect(typeof(AbilityTransformToTarget)))
                {
                    NetworkSingleTon<UnitNetworkController>.instance.SetPlayer(targetList[i].networkID, (byte)owner.playerID);
                }
                else if(owner.player.isLocalPlayer)
                {
                    NetworkSingleTon<UnitNetworkController>.instance.RemoveUnit(targetList[i].networkID, false);
                }
              
                // The owner is removed whichever branch ran, and the loop stops after this first
                // target.
                NetworkSingleTon<UnitNetworkController>.instance.RemoveUnit(owner.networkID, false);
                break;
            }
        }
    }
}
