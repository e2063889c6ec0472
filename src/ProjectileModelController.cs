/*
 * Base for projectile visuals; subclasses override the init and impact hooks.
 */
using UnityEngine;

public class ProjectileModelController : MonoBehaviour
{

    public virtual void Init(ProjectileController projectileController) { }
    public virtual void OnImpact() { }
}
