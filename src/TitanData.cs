/*
 * Serializable data for one titan: identifiers, localization keys, skins, unit and spell orb
 * references, display transforms and prices. InitStrings fills in missing localization keys from
 * the ID, and the localized properties look them up through Strings.Get. Computed properties are
 * marked JsonIgnore so they are not written out. GetAllowedOrbIDs collects the IDs from units or
 * spells, and GetOrbs resolves those IDs into data objects through InterfaceStaticData.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a complete data set which is used for one Titan.
/// </summary>
[Serializable]
public class TitanData : ITitanEditorDataObject, ICloneable, ILocalizedDataObject
{
    [Header("Technical")]
    public int ID;
    public int selectorOrder;

    [Header("CDN")]
    public int version = 0;

    [Header("Localization")]
    public string LocalizedNameId;
    public string LocalizedDescriptionId;

    [Header("General")]
    public string referenceName = "New Titan";
    public SpellReference specialPower = new SpellReference();
    public bool isDevTitan = true;
    public string packName = string.Empty;

    [Header("Skins")]
    public TitanSkinData[] skins = new TitanSkinData[0];

    [Header("Units")]
    public UnitReference[] units = new UnitReference[0];

    [Header("Spells")]
    public SpellReference[] spells = new SpellReference[0];

    /// <summary>
    /// TSModelController copies these three vectors onto the instantiated model's local transform,
    /// applying the rotation as Euler angles.
    /// </summary>
    [Header("Titan Normalzied Position")]
    public Vector3 normalizedRotation = Vector3.zero;
    public Vector3 normalizedPosition = Vector3.zero;
    public Vector3 normalizedlScale = Vector3.one;

    [Header("Statistics")]
    public Vector3 statisticsUiPosition = Vector3.zero;
    public Vector3 statisticsUiRotation = Vector3.zero;
    public Vector3 statisticsUiScale = Vector3.one;
    
	[Header("HQ Position")]
	public Vector3 HQPosition = Vector3.zero;
	public Vector3 HQRotation = Vector3.zero;
	public Vector3 HQScale = Vector3.one;

    [HideInInspector]
    public Dictionary<GameCurrencyConstants, int> prices = new Dictionary<GameCurrencyConstants, int>();

    [JsonIgnore]
    public int titanEditorDataID
    {
        get { return ID; }
    }

    [JsonIgnore]
    public string titanEditorDataName
    {
        get { return referenceName; }
    }

    public void InitStrings()
    {
        // For example, ID 7 with an empty LocalizedNameId gives "TITAN_7_NAME"; keys that are
        // already set are kept.
        LocalizedNameId = string.IsNullOrEmpty(LocalizedNameId) ? String.Format("TITAN_{0}_NAME", ID) : LocalizedNameId;
        LocalizedDescriptionId = string.IsNullOrEmpty(LocalizedDescriptionId) ? String.Format("TITAN_{0}_DESCRIPTION", ID) : LocalizedDescriptionId;
    }

    [JsonIgnore]
    public string localizedName
    {
        get
        {
            return Strings.Get(LocalizedNameId);
        }
    }

    [JsonIgnore]
    public string localizedDescription
    {
        get
        {
            return Strings.Get(LocalizedDescriptionId);
        }
    }

    public IOrbData[] GetOrbs(OrbType orbType)
    {
        int[] orbIDs = GetAllowedOrbIDs(orbType);
        IOrbData[] orbs = new IOrbData[orbIDs.Length];
        // For an orb type other than Unit or Spell, GetAllowedOrbIDs returns an empty array, so
        // this loop produces an empty result.
        for (int i = 0; i < orbIDs.Length; i++)
        {
            switch (orbType)
            {
                case OrbType.Unit:
                    orbs[i] = InterfaceStaticData.GetUnitData(orbIDs[i]);
                    break;
                case OrbType.Spell:
                    orbs[i] = InterfaceStaticData.GetSpellData(orbIDs[i]);
                    break;
            }
        }
        return orbs;
    }

    public int[] GetAllowedOrbIDs(OrbType orbType)
    {
        OrbReference[] orbDatas = null;
        switch (orbType)
        {
            case OrbType.Unit:
                orbDatas = units;
                break;
            case OrbType.Spell:
                orbDatas = spells;
                break;
            default:
                ("No allowed orb IDs: " + orbType).LogError();
                return new int[0];
        }

        // The IDs come out in the same order as the units or spells array.
        int[] orbIDs = new int[orbDatas.Length];
        for (int i = 0; i < orbIDs.Length; i++)
        {
            orbIDs[i] = orbDatas[i].orbID;
        }
        return orbIDs;
    }

    public object Clone()
    {
        // MemberwiseClone shares the skins, units and spells arrays, specialPower and the prices
        // dictionary with the original; the Vector3 fields are structs and are copied.
        return this.MemberwiseClone();
    }
}
