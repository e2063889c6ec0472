/*
 * Holds the loaded static game tables and answers lookups into them. Init stores a StaticGameData
 * and sets the static isLoaded flag, and every property and lookup reads that stored object, so
 * Init must come first. Lookups scan the arrays linearly. A miss logs an error and returns null,
 * or -1 for GetID, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StaticDataManager : Singleton<StaticDataManager>
{
	public static string textAssetPath = "Core/Static Data/titan_static_data";

	private StaticGameData coreGameData;

	private TextAsset staticDataAsset;

	public static bool isLoaded
	{
		get;
		private set;
	}

	public StaticDataManager()
	{
	}

	public string GetSaveString()
	{
		return string.Empty;
	}

	public CoreGameSettingsData coreGameSettings
	{
		get
		{
			return this.coreGameData.settings;
		}
	}

	public MetaGameData metaGameData
	{
		get
		{
			return this.coreGameData.metaGameSettings;
		}
	}

	public TitanData[] titans
	{
		get
		{
			return this.coreGameData.titans;
		}
	}

	public UnitData[] units
	{
		get
		{
			return this.coreGameData.units;
		}
	}

	public SpellData[] spells
	{
		get
		{
			return this.coreGameData.spells;
		}
	}

	public SkillPointGroupData[] skillPointGroups
	{
		get
		{
			return this.coreGameData.skillPointGroups;
		}
	}

	public TutorialMatchData[] tutorialMatchData
	{
		get
		{
			return this.coreGameData.tutorialMatches;
		}
	}

	/// <summary>
	/// Copies titans into a new list and removes dev titans walking backwards, so RemoveAt never
	/// shifts an unchecked item past the index; the loaded array is left unchanged.
	/// </summary>
	public List<TitanData> GetNonDevTitans()
	{
		List<TitanData> list = new List<TitanData>(this.titans);
		for (int i = list.Count - 1; i >= 0; i--)
		{
			if (list[i].isDevTitan)
			{
				list.RemoveAt(i);
			}
		}
		return list;
	}

	/// <summary>
	/// Linear search on the ID field; the first match wins, so a duplicate ID shadows later
	/// entries.
	/// </summary>
	public TitanData GetTitanData(int titanID)
	{
		int num = 0;
		while (num < this.coreGameData.titans.Length)
		{
			if (this.coreGameData.titans[num].ID == titanID)
			{
				return this.coreGameData.titans[num];
			}
			num++;
		}
		ExtensionMethods.LogError("Cannot find titan with ID: " + titanID, null);
		return null;
	}

	/// <summary>
	/// Unit and Spell select their array through array covariance. Any other OrbType keeps the
	/// empty array, so the loop is skipped and the method logs and returns null. Matching here uses
	/// orbID, not the ID field that GetUnitData and GetSpellData compare.
	/// </summary>
	public IOrbData GetOrbData(OrbType orbType, int orbID)
	{
		IOrbData[] array = new IOrbData[0];
		switch (orbType)
		{
			case OrbType.Unit:
			{
				array = this.coreGameData.units;
				break;
			}
			case OrbType.Spell:
			{
				array = this.coreGameData.spells;
				break;
			}
		}
		int num = 0;
		while (num < array.Length)
		{
			IOrbData orbData = array[num];
			if (orbData.orbID == orbID)
			{
				return orbData;
			}
			num++;
		}
		ExtensionMethods.LogError(string.Concat(new object[]
        {
            "Cannot find ",
            orbType,
            " Orb with ID: ",
            orbID
        }), null);
		return null;
	}

	public UnitData GetUnitData(int unitID)
	{
		int num = 0;
		while (num < this.coreGameData.units.Length)
		{
			if (this.coreGameData.units[num].ID == unitID)
			{
				return this.coreGameData.units[num];
			}
			num++;
		}
		ExtensionMethods.LogError("Cannot find unit with ID: " + unitID, null);
		return null;
	}

	public SpellData GetSpellData(int spellID)
	{
		int num = 0;
		while (num < Singleton<StaticDataManager>.instance.coreGameData.spells.Length)
		{
			if (this.coreGameData.spells[num].ID == spellID)
			{
				return this.coreGameData.spells[num];
			}
			num++;
		}
		ExtensionMethods.LogError("Cannot find spell with ID: " + spellID, null);
		return null;
	}

	public TutorialMatchData GetTutorialMatchData(int tutorialID)
	{
		int num = 0;
		while (num < this.coreGameData.tutorialMatches.Length)
		{
			if (this.coreGameData.tutorialMatches[num].ID == tutorialID)
			{
				return this.coreGameData.tutorialMatches[num];
			}
			num++;
		}
		ExtensionMethods.LogError("Cannot find Tutorial Match Data with ID: " + tutorialID, null);
		return null;
	}

	/// <summary>
	/// Keeps units that are ancient and not spawns; dev units pass only when includeDevAncients is
	/// true.
	/// </summary>
	public List<UnitData> GetAncientUnitData(bool includeDevAncients)
	{
		List<UnitData> list = new List<UnitData>();
		for (int i = 0; i < this.coreGameData.units.Length; i++)
		{
			if (this.coreGameData.units[i].ancient && !this.coreGameData.units[i].isSpawn)
			{
				if (includeDevAncients || !this.coreGameData.units[i].devUnit)
				{
					list.Add(this.coreGameData.units[i]);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the array position of the given object, found by reference identity rather than by
	/// its ID field; for example, the third entry of units gives 2. T must be exactly UnitData,
	/// SpellData or TitanData. Any other T, or an object not in the array, logs and gives -1.
	/// </summary>
	public int GetID<T>(T data)
	{
		if (typeof(T) == typeof(UnitData))
		{
			for (int i = 0; i < this.coreGameData.units.Length; i++)
			{
				if ((object)this.coreGameData.units[i] == (object)data)
				{
					return i;
				}
			}
		}
		if (typeof(T) == typeof(SpellData))
		{
			for (int i = 0; i < this.coreGameData.spells.Length; i++)
			{
				if ((object)this.coreGameData.spells[i] == (object)data)
				{
					return i;
				}
			}
		}
		if (typeof(T) == typeof(TitanData))
		{
			for (int i = 0; i < this.coreGameData.titans.Length; i++)
			{
				if ((object)this.coreGameData.titans[i] == (object)data)
				{
					return i;
				}
			}
		}
		ExtensionMethods.LogError("Cannot find ID for type: " + typeof(T), null);
		return -1;
	}

	/// <summary>
	/// Sums orbRarity over the titan's allowed orb IDs; for example, allowed unit IDs with rarities
	/// 2 and 3 give 5. Any other OrbType adds nothing and gives 0. The titan and each allowed ID
	/// must exist, because the lookups return null otherwise.
	/// </summary>
	public int GetNumberOfOrbs(OrbType type, int titanID)
	{
		int[] allowedOrbIDs = this.GetTitanData(titanID).GetAllowedOrbIDs(type);
		int num = 0;
		for (int i = 0; i < allowedOrbIDs.Length; i++)
		{
			switch (type)
			{
				case OrbType.Unit:
				{
					num += this.GetUnitData(allowedOrbIDs[i]).orbRarity;
					break;
				}
				case OrbType.Spell:
				{
					num += this.GetSpellData(allowedOrbIDs[i]).orbRarity;
					break;
				}
			}
		}
		return num;
	}

	public void Init(StaticGameData staticGameData)
	{
		this.coreGameData = staticGameData;
		StaticDataManager.isLoaded = true;
	}
}
/// <summary>
/// Every member starts as an empty array or a new object, so lookups on an unfilled instance find
/// nothing instead of hitting null.
/// </summary>
[Serializable]
public class StaticGameData
{
    public CoreGameSettingsData settings = new CoreGameSettingsData();

    public TitanData[] titans = new TitanData[0];

    public UnitData[] units = new UnitData[0];

    public SpellData[] spells = new SpellData[0];

    public SkillPointGroupData[] skillPointGroups = new SkillPointGroupData[0];

    public TutorialMatchData[] tutorialMatches = new TutorialMatchData[0];

    public MetaGameData metaGameSettings = new MetaGameData();

    public StaticGameData()
    {
    }
}
