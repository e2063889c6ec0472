using UnityEngine;

/// <summary>
/// Sends projectile spawns to all clients over Photon. Each call sends an RPC to every client,
/// including the sender, and each receiver looks up the units by their network IDs before passing
/// them to ProjectileManager.
/// </summary>
public class ProjectileNetworkController : NetworkSingleTon<ProjectileNetworkController> {

	 public void InitProjectile(byte senderNetworkID,byte targetNetworkID, byte projectile)
    {
        // Unit references are sent as single-byte network IDs and turned back into local units on
        // each client.
        RPC("RemoteInitProjectile", PhotonTargets.All, senderNetworkID, targetNetworkID, projectile);
    }

    [PunRPC]
    public void RemoteInitProjectile(byte senderNetworkID, byte targetNetworkID, byte projectileID)
    {
        UnitController senderUnit = Singleton<UnitManager>.instance.GetUnit(senderNetworkID);
        UnitController targetUnit = Singleton<UnitManager>.instance.GetUnit(targetNetworkID);

        // If either unit cannot be found locally, for example because it was already removed, no
        // projectile is created on that client.
        if(senderUnit != null && targetUnit != null)
        {
           Singleton<ProjectileManager>.instance.InitProjectile(senderUnit, targetUnit, projectileID);
        }
    }

    public void InitBattleMageProjectile(byte senderNetworkID, int damage, double impactTime)
     {
         RPC("RemoteInitBattleMageProjectile", PhotonTargets.All, senderNetworkID, damage, impactTime);
     }

     [PunRPC]
     private void RemoteInitBattleMageProjectile(byte senderNetworkID, int damage, double impactTime)
     {
         UnitController senderUnit = Singleton<UnitManager>.instance.GetUnit(senderNetworkID);

         // The spawn is skipped on clients where the sender unit cannot be found.
         if (senderUnit != null)
         {
             Singleton<ProjectileManager>.instance.InitBattleMageProjectile(senderUnit, damage, impactTime);
         }
     }
}
