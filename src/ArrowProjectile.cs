/*
 * Arrow variant of ProjectileController that adds no behaviour of its own.
 */
using UnityEngine;

public class ArrowProjectile : ProjectileController
{
}
