/*
 * Creates projectiles from the pool and advances them each frame. Standard projectiles are added
 * to a list, and Update calls ManualUpdate on each one, dropping those that report they are done.
 * Battle mage projectiles are initialized but not added to that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileManager : Singleton<ProjectileManager>
{
    private List<ProjectileController> activeProjectiles = new List<ProjectileController>();

    public void InitProjectile(UnitController sender, UnitController target, int projectileID)
    {
        // The numeric ID from the network is cast to the enum; only Arrow and FireballGreen have
        // cases here.
        ProjectileType projectileType = (ProjectileType)projectileID;

        ProjectileController projectileController = null;

        switch (projectileType)
        {
            case ProjectileType.Arrow:
                projectileController = PoolManager.instance.GetPoolable<ArrowProjectile>();
                break;
            case ProjectileType.FireballGreen:
                projectileController = PoolManager.instance.GetPoolable<GreenFireballProjectile>();
                break;
        }

        projectileController.Init(sender,target);

        activeProjectiles.Add(projectileController);


    }
    
    public void InitBattleMageProjectile(UnitController sender, int damage, double impactTime)
    {               
        // This projectile is set up with a damage value and an impact time, and is not kept in
        // activeProjectiles.
        BattleMageProjectileController projectileController = PoolManager.instance.GetPoolable<BattleMageProjectileController>();       

        projectileController.Init(sender, damage, impactTime);
     
    }
    
    private void Update()
    {
        // Iterates backwards so that RemoveAt does not shift entries that have not been visited
        // yet.
        for (int i = activeProjectiles.Count-1; i >= 0; i--)
        {
            bool didRemove = activeProjectiles[i].ManualUpdate();
            if (didRemove)
            {
                activeProjectiles.RemoveAt(i);
            }
        }
    }
}
