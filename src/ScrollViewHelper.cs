/*
 * Exposes a scroll collider and a grid as public fields and has no logic of its own.
 */
using UnityEngine;
using Seltalio.Common.UI;

public class ScrollViewHelper : MonoBehaviour
{
    public Collider scrollCollider;
    public UIGrid scrollGrid;
}
