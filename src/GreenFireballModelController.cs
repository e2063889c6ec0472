/*
 * Gives the green fireball projectile its impact visual. When the projectile lands, it spawns a
 * pooled splash effect on the projectile's target.
 */
using UnityEngine;

public class GreenFireballModelController : ProjectileModelController
{
    private ProjectileController projectileController;

    public override void Init(ProjectileController projectileController)
    {
        base.Init(projectileController);
        // Keeps its own reference because OnImpact needs the target at hit time.
        this.projectileController = projectileController;
    }

    public override void OnImpact()
    {
        HitSplashVFX hitSplashVfx = PoolManager.instance.GetPoolable<HitSplashVFX>();
        hitSplashVfx.Init(projectileController.target);
        base.OnImpact();
    }
}
