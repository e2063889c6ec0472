/*
 * Empty component with no fields or methods in this document.
 */
using UnityEngine;

public class ProjectileServerManager : MonoBehaviour
{
}
