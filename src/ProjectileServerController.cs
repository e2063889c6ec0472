/*
 * Applies a projectile's damage to its target on the server by sending a health change over the
 * network. ProjectileController calls it on impact only when running as the server.
 */
using UnityEngine;

public class ProjectileServerController : MonoBehaviour
{

    private ProjectileController projectileController;
 

    public void DamageTarget()
    {
        if (projectileController.target != null)
        {
            // 0 is sent as the sender ID when the firing unit is no longer active.
            byte senderID = 0;

            if (projectileController.sender != null)
            {
                senderID = projectileController.sender.networkID;
            }

            // The stored damage is negated because ChangeHealth receives a change to health.
            NetworkSingleTon<UnitNetworkController>.instance.ChangeHealth(senderID, projectileController.target.networkID, -projectileController.cachedDamage);
        }
    }

    private void Awake()
    {
        projectileController = GetComponent<ProjectileController>();
    }
}
