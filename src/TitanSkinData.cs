/*
 * Serializable data for one skin: skin ID, sort index, localization key, prices and island mastery
 * settings. InitStrings derives a missing key from skinID, and localizedName resolves it through
 * Strings.Get; localizedName is marked JsonIgnore so it is not serialized.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents data which is specicif for one skin of one Titan.
/// </summary>
[Serializable]
public class TitanSkinData : ILocalizedDataObject
{
    /// <summary>
    /// Defaults to zero matches and an empty price dictionary.
    /// </summary>
    public class IslandMastery
    {
        public int MatchesToUnlockMastery = 0;
        public Dictionary<GameCurrencyConstants, int> UnlockTotalPrice = new Dictionary<GameCurrencyConstants, int>();
    }
    public int skinID;
    [HideInInspector]
    public int selectorSortIndex;

    [Header("Localization")]
    public string LocalizedNameId;

    [HideInInspector]
    public Dictionary<GameCurrencyConstants, int> prices = new Dictionary<GameCurrencyConstants, int>();
    [HideInInspector]
    public IslandMastery islandMastery = new IslandMastery();


    public void InitStrings()
    {
        // For example, skinID 3 with an empty key gives "SKIN_3_NAME"; a key that is already set
        // is kept.
        LocalizedNameId = String.IsNullOrEmpty(LocalizedNameId) ? String.Format("SKIN_{0}_NAME", skinID) : LocalizedNameId;
    }

    [JsonIgnore]
    public string localizedName
    {
        get
        {
            return Strings.Get(LocalizedNameId);
        }
    }
}
