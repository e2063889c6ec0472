/*
 * Each property and lookup forwards to the StaticDataManager singleton, which the private manager
 * property fetches afresh on every access, so nothing is cached here. isReady alone reads the
 * manager's static isLoaded flag and never touches the instance.
 */
using System.Collections.Generic;

/// <summary>
/// Static front over the loaded static data (StaticDataManager); every member but isReady
/// assumes the data has been loaded.
/// </summary>
public static class InterfaceStaticData
{
    public static bool isReady
    {
        get
        {
            return StaticDataManager.isLoaded;
        }
    }

    private static StaticDataManager manager
    {
        get
        {
            return Singleton<StaticDataManager>.instance;
        }
    }

    public static CoreGameSettingsData gameSettings
    {
        get
        {
            return manager.coreGameSettings;
        }
    }

    public static MetaGameData metaGameSettings
    {
        get
        {
            return manager.metaGameData;
        }
    }

    public static TitanData[] titans
    {
        get
        {
            return manager.titans;
        }
    }

    public static UnitData[] units
    {
        get
        {
            return manager.units;
        }
    }

    public static SkillPointGroupData[] skillPointGroups
    {
        get
        {
            return manager.skillPointGroups;
        }
    }

    public static TutorialMatchData[] tutorialMatches
    {
        get
        {
            return manager.tutorialMatchData;
        }
    }

    /// <summary>
    /// Lookups pass the ID through unchanged; what an unknown ID yields is decided by the manager.
    /// </summary>
    public static TitanData GetTitanData(int titanID)
    {
        return manager.GetTitanData(titanID);
    }

    /// <summary>
    /// Every titan, or without dev titans when includeDevTitans is false.
    /// </summary>
    public static List<TitanData> GetAllTitanData(bool includeDevTitans)
    {
        // The true branch copies the titans array into a new list, so the caller can change that
        // list without touching the manager's array; the false branch returns whatever
        // GetNonDevTitans builds.
        return includeDevTitans ? new List<TitanData>(manager.titans) : manager.GetNonDevTitans();
    }

    public static UnitData GetUnitData(int unitID)
    {
        return manager.GetUnitData(unitID);
    }

    public static SpellData GetSpellData(int spellID)
    {
        return manager.GetSpellData(spellID);
    }

    public static IOrbData GetOrbData(OrbType orbType, int orbID)
    {
        return manager.GetOrbData(orbType, orbID);
    }

    public static List<UnitData> GetAncientUnits(bool includeDevAncients)
    {
        // Unlike GetAllTitanData, the dev filter is handed down to the manager instead of being
        // applied by choosing between two calls.
        return manager.GetAncientUnitData(includeDevAncients);
    }

    public static TutorialMatchData GetTutorialMatchData(int tutorialID)
    {
        return manager.GetTutorialMatchData(tutorialID);
    }
}
