using UnityEngine;

/// <summary>
/// One mana crystal that UIFlyingManaCrystalManager flies to the mana counter.
/// </summary>
public class UIFlyingManaCrystalController : MonoBehaviour
{
}
