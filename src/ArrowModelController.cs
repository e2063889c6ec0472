/*
 * Shows the arrow's TrailRenderer only while the projectile is in flight: it is hidden at Awake,
 * enabled by Init and disabled again on impact.
 */
using UnityEngine;

public class ArrowModelController : ProjectileModelController
{
    private TrailRenderer trail;
    
    private void Awake()
    {
        this.trail = base.GetComponent<TrailRenderer>();
        this.trail.enabled = false;
    }

    public override void Init(ProjectileController projectileController)
    {
        this.trail.enabled = true;
    }

    public override void OnImpact()
    {
        this.trail.enabled = false;
    }
}
