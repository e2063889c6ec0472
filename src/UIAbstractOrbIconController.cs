using UnityEngine;

/// <summary>
/// A set of orb icons that gives the sprite of an orb (or of an icon index) by its ID.
/// </summary>
public interface UIAbstractOrbIconController
{
    Sprite GetSprite(int orbID);
}
