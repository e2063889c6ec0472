/*
 * Projectile type pulled from the pool for green fireball shots.
 */
using UnityEngine;

public class GreenFireballProjectile : ProjectileController
{


}
