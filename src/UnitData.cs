/*
 * Serializable definition of one unit type: identity, cost, stats, abilities, localization keys,
 * AI and loading-tip data, and per-level stat changes. The JsonIgnore properties expose fields
 * through the orb and editor interfaces without being written to JSON. Stat lookups start from the
 * flat stats array (or from cost for mana) and then fold in UnitLevel entries up to a requested
 * level. Each UnitLevel holds UnitLevelData items that add to or multiply a stat.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class UnitData : ITitanEditorDataObject, ICloneable, ILocalizedDataObject, IOrbData
{
	#region Technical Stuff
	[Header("Technical Stuff")]
	public int ID;
	public bool ancient;
	public bool unique;
	public bool isSpawn;
	public string modelPath = "/Giant/";
	public string orbIconName = string.Empty;
	public UnitAbility.VisualEffectType attackVisual;
	public float attackImpactDelay = 0.5f;
	public float HpDotsOffsetY = 0.5f;
	public AnimControllerType animCtrlType;

	[Newtonsoft.Json.JsonIgnore]
	public OrbType orbType { get { return OrbType.Unit; } }

	[Newtonsoft.Json.JsonIgnore]
	public int orbID { get { return this.ID; } }

	[Newtonsoft.Json.JsonIgnore]
	public int orbCost { get { return this.cost; } }

	public float customTickOffset = 0f;

	[Newtonsoft.Json.JsonIgnore]
	public int orbRarity { get { return this.rarity; } }

	[Newtonsoft.Json.JsonIgnore]
	public string orbReferenceName { get { return this.referenceName; } }

	[Newtonsoft.Json.JsonIgnore]
	public bool orbIsAncient { get { return this.ancient; } }

	[Newtonsoft.Json.JsonIgnore]
	public AIOrbData aiOrbData { get { return this.aiUnitData; } }

	[Newtonsoft.Json.JsonIgnore]
	public int titanEditorDataID { get { return this.ID; } }

	[Newtonsoft.Json.JsonIgnore]
	public string titanEditorDataName { get { return this.ID + " - " + this.referenceName; } }

	public float HpDotsOffsetX;

	public bool devUnit = false;
	#endregion

	#region GENERAL
	[Header("General")]
	public string referenceName = "New Unit";
	public float colliderWidth = 1;
	/// <summary>
	/// Serves as orbCost and as the base for ManaCost in GetStatValueBasedOnLevel.
	/// </summary>
	public int cost;
	public int rarity;
	public ProjectileType projectileType = ProjectileType.Normal;
	public UnitIntangiblenessType intangibleness = UnitIntangiblenessType.None;
	#endregion

	#region STATS
	[Header("Stats")] 
	public DestructibleStatsEntity[] stats = new DestructibleStatsEntity[0];
	#endregion

	#region BEHAVIOURS
	[Header("Behaviours")]
	public UnitAttackType attackType = UnitAttackType.Melee;
	public bool canCapture = true;
	#endregion

    [Header("Statistics")]
    public bool TrackStats = false;

    #region ABILITIES
    [Header("Abilities")]
	public UnitAbility[] unitAbilities = new UnitAbility[0];
	#endregion

	#region LOCALIZATION
	[Header("Localization")]
	public string LocalizedNameId;
	public string LocalizedDescriptionId;
	#endregion

	#region AI

	[Header("AI")] 
	public AIOrbData aiUnitData = new AIOrbData();

	#endregion

	#region LOADING TIP SETTINGS

	[Header("Loading Tip Data")]
	public Vector3 loadingPositionUI = Vector3.zero;
	public Vector3 loadingRotationUI = Vector3.zero;
	public Vector3 loadingScaleUI = Vector3.one;
	public TipPriority loadingPriority = TipPriority.Low;

	#endregion

	public UnitLevel[] unitLevels = new UnitLevel[0];

	#region Object Data Functions

		public void InitStrings()
		{
			// Fills empty keys from the ID, so ID 12 gives "UNIT_12_NAME" and
			// "UNIT_12_DESCRIPTION". Keys that are already set are kept.
			LocalizedNameId = string.IsNullOrEmpty(LocalizedNameId) ? "UNIT_" + ID + "_NAME" : LocalizedNameId;
			LocalizedDescriptionId = string.IsNullOrEmpty(LocalizedDescriptionId) ? "UNIT_" + ID + "_DESCRIPTION" : LocalizedDescriptionId;
		}

		[Newtonsoft.Json.JsonIgnore]
		public string localizedName
		{
			get { return Strings.Get(LocalizedNameId); }
		}

		[Newtonsoft.Json.JsonIgnore]
		public string localizedDescription
		{
			get { return Strings.Get(LocalizedDescriptionId); }
		}

		public UnitLevel GetLevel(int levelIndex)
		{
            // Only ancient units have levels here. For other units, or when no entry has this
            // levelIndex, null is returned, and the first match wins on duplicates.
            if (this.ancient == true)
            {
                for (int i = 0; i < unitLevels.Length; i++)
                {
                    if (unitLevels[i].levelIndex == levelIndex)
                    {
                        return unitLevels[i];
                    }
                }
            }
			return null;
		}

		public UnitLevelData[] GetLevelStatData(int levelIndex)
		{
			// Follows the same ancient-only, first-match rule as GetLevel, returning that level's
			// stat entries.
			if(this.ancient == true)
			{
				for (int i = 0; i < unitLevels.Length; i++)
				{
					if (unitLevels[i].levelIndex == levelIndex)
					{
						return unitLevels[i].statData;
					}
				}
			}
			return null;
		}

		public float ModifyStatValueBasedOnLevel(int level, DestructibleStatType statType, float value = 0)
		{
			float modifiedValue = value;
			for (int i = 0; i < unitLevels.Length; i++)
			{
				// Levels are read in array order and the loop stops at the first levelIndex above
				// the target. Only a leading run of entries therefore counts, so unsorted levels
				// can be skipped.
				if(unitLevels[i].levelIndex > level)
				{
					break;
				}
				UnitLevelData statData = unitLevels[i].GetLevelData(statType);
				if(statData != null)
				{
					if(statData.blendMode == StatBlendMode.Add)
					{
						modifiedValue += statData.statValue;
					}
					else if(statData.blendMode == StatBlendMode.Multiply)
					{
						// Multiply scales the original value and drops earlier Adds. For example,
						// from 100 with Add 10, Multiply 1.5 and Add 5, the result goes 110, then
						// 150, then 155.
						modifiedValue = value * statData.statValue;
					}
				}
			}
			return modifiedValue;
		}

		public float GetStatValueBasedOnLevel(int level, DestructibleStatType statType)
		{
			if(statType == DestructibleStatType.ManaCost)
			{
				// Mana cost is based on the cost field rather than the stats array; every other
				// stat starts from GetStatValue.
				return ModifyStatValueBasedOnLevel(level, statType, cost);
			}
			return ModifyStatValueBasedOnLevel(level, statType, GetStatValue(statType));
		}

		public float GetStatValue(DestructibleStatType statType)
		{
			for (int i = 0; i < stats.Length; i++)
			{
				// The first non-null entry of the requested type wins; a missing stat yields 0.
				if (stats[i] != null && stats[i].statType == statType)
				{
					return stats[i].value;
				}
			}
			return 0.0f;
		}

		public System.Object Clone()
		{
			// MemberwiseClone is shallow, so stats, unitLevels, unitAbilities and aiUnitData stay
			// shared with the original.
			return (UnitData)this.MemberwiseClone();
		}
		#endregion
}


[Serializable]
public class UnitLevel
{
	public int levelIndex;
	public string name;
	[JsonIgnore]
	public bool foldout;
	/// <summary>
	/// Starts with one null slot; GetLevelData skips null entries and returns null when the stat is
	/// absent.
	/// </summary>
	public UnitLevelData[] statData = new UnitLevelData[1];

	public UnitLevelData GetLevelData(DestructibleStatType statType)
	{
		for (int i = 0; i < this.statData.Length; i++)
		{
			if (this.statData[i] != null && this.statData[i].statType == statType)
			{
				return this.statData[i];
			}
		}
		return null;
	}
}

[Serializable]
public class UnitLevelData
{
	public UnitLevelData() { }
	public UnitLevelData(DestructibleStatType statType, float statValue, StatBlendMode blendMode)
	{
		this.statType = statType;
		this.statValue = statValue;
		this.blendMode = blendMode;
	}

	public DestructibleStatType statType;
	public float statValue;
	public StatBlendMode blendMode;

	/// <summary>
	/// Reports the value's numeric type as a Type object: AttackSpeed, MovementSpeed and Range are
	/// float, and every other type, including unknown ones, is int.
	/// </summary>
	public object GetStatValueType()
	{
		switch (statType)
		{
			case DestructibleStatType.None:
				return typeof(int);
			case DestructibleStatType.Health:
				return typeof(int);
			case DestructibleStatType.Damage:
				return typeof(int);
			case DestructibleStatType.AttackSpeed:
				return typeof(float);
			case DestructibleStatType.MovementSpeed:
				return typeof(float);
			case DestructibleStatType.Range:
				return typeof(float);
			case DestructibleStatType.VillageDamage:
				return typeof(int);
			case DestructibleStatType.ManaCost:
				return typeof(int);
            case DestructibleStatType.ManaPrAttack:
                return typeof(int);
            case DestructibleStatType.HeadCount:
                return typeof(int);
            default:
				return typeof(int);
		}
	}
}
