/*
 * Homing projectile fired from one unit at another. ProjectileManager calls ManualUpdate every
 * frame: it moves the projectile toward the target, drops references to units that became
 * inactive, and on arrival plays the impact. On the server it also damages the target through
 * ProjectileServerController, using the sender's most recently read damage. Returning true tells
 * the manager to stop tracking it.
 */
using UnityEngine;

public class ProjectileController : Poolable
{

    private Vector3 targetPosition;
    private Vector3 lookPosition;

    private ProjectileModelController modelController;

    private Vector3 offSet = Vector3.up;

    public ProjectileServerController serverController { get; private set; }
    public UnitController sender { get; private set; }
    public UnitController target { get; private set; }
    public int cachedDamage { get; private set; }


    public void Init(UnitController sender, UnitController target)
    {
        this.sender = sender;
        this.target = target;
        // Both endpoints are raised by one unit above the units' positions.
        transform.position = sender.transform.position + offSet;
        targetPosition = target.transform.position + offSet;

        modelController.Init(this);

        // The projectile faces a point half a unit above the target, giving it a slight upward
        // aim.
        lookPosition = targetPosition + Vector3.up * 0.5f;
        Vector3 variation = lookPosition - transform.position;
        transform.rotation = Quaternion.LookRotation(variation, Vector3.up);
    }
    
    /// <summary>
    /// Manual Update handled by ProjectileManager
    /// </summary>
    /// <returns>True if should be removed</returns>
    public bool ManualUpdate()
    {

        // Moves at 20 units per second and never overshoots the target point.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * 20);

        float distance = 0;

        // Check if we are setting actor inactive
        if (sender != null && !sender.isActive) {
            // Inactive units are dropped, so the projectile no longer reads or follows them.
            sender = null;
        }

        if (target != null && !target.isActive) {
            target = null;
        }

        if(target !=null)
        {
            targetPosition = target.transform.position + offSet;
            distance = Vector3.SqrMagnitude(targetPosition - transform.position);

            // The distance is squared, so 180 means about 13.4 units. A target farther away than
            // that cancels the shot without an impact.
            if (distance > 180)
            {
                this.ReturnToPool();
                return true;
            }
        }
                
        // Damage is re-read each frame while the sender is alive. If the sender dies, the last
        // value read is still used.
        if (this.sender != null)
        {
            this.cachedDamage = (int)this.sender.stats.GetStatValue(DestructibleStatType.Damage, false);
        }

        // With no target, distance stays 0, so the impact branch runs that same frame;
        // DamageTarget then skips the hit because the target is null.
        if (distance < 0.05f)
        {
            if(target != null) {
                target.VisualImpact();
            }
            
            if (PlayerManager.isServer)
            {
                serverController.DamageTarget();
            }

            modelController.OnImpact();
            ReturnToPool();
            return true;
        }

        return false;
    }

	public override void ResetPoolable ()
	{
	 
	}

	private void Awake()
    {
        serverController = GetComponent<ProjectileServerController>();
        // The model controller is looked up in the children; Init calls it, so this must run
        // before Init.
        modelController = GetComponentInChildren<ProjectileModelController>();
       
    }
}
