/*
 * Holds sprite tables, set on a prefab, that map orb IDs to icons and skin IDs to Titan and island
 * icons. Each lookup scans its table in order and returns the first match, or null when the ID is
 * absent.
 */
using UnityEngine;

public class UIOrbIconController : MonoBehaviour, UIAbstractOrbIconController
{
    [SerializeField]
    OrbType orbType;

    [SerializeField]
    public UITitanSkinIconInfo[] skinIcons;

    [SerializeField]
    private UIOrbIconInfo[] icons;
	public Sprite titanPower;
	

    /// <summary>
    /// Returns the icon of the first entry whose skinID matches, or null when none does.
    /// </summary>
    public Sprite GetTitanSkinSprite(int skinID)
    {
        for (int i = 0; i < skinIcons.Length; ++i)
        {
            if (skinIcons[i].skinID == skinID)
                return skinIcons[i].skinIcon;
        }
        return null;
    }

    public Sprite GetIslandSkinSprite(int skinID)
    {
        for (int i = 0; i < skinIcons.Length; ++i)
        {
            if (skinIcons[i].skinID == skinID)
                return skinIcons[i].islandIcon;
        }
        return null;
    }

    public Sprite GetSprite(int orbID)
    {
        bool notFound;
        return GetSprite(orbID, out notFound);
    }

    /// <summary>
    /// notFound separates an ID with no entry from an entry whose icon is null.
    /// </summary>
    public Sprite GetSprite(int orbID, out bool notFound)
    {
        for (int i = 0; i < icons.Length; ++i)
        {
			if (icons[i].orbID == orbID){
				notFound = false;
                return icons[i].icon;
                }
        }
        notFound = true;
        return null;
    }
}

[System.Serializable]
public class UIOrbIconInfo
{
    public int orbID;
    public Sprite icon;
}

[System.Serializable]
public class UITitanSkinIconInfo
{
    public int skinID;
    public Sprite skinIcon;
    public Sprite islandIcon;
}
