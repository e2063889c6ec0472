using UnityEngine;

/// <summary>
/// A set of icons (orbs, skills, upgrades) that gives the sprite for an id.
/// </summary>
public interface UIAbstractOrbIconController
{
    Sprite GetSprite(int orbID);
}
