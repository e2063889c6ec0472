using System.Collections.Generic;

/// <summary>
/// An owned titan as the player set it up: its skill picks (-1 for none), the units and spells
/// left out of the deck, and its skins.
/// </summary>
public class TitanSelection
{
    /// <summary>
    /// An owned skin: its island mastery progress (matches played in it), whether the mastery is
    /// unlocked, and what unlocking it costs now.
    /// </summary>
    public class TitanSkinInfo
    {
        public TitanSkinData skin = new TitanSkinData();
        public bool IslandMasteryUnlocked;
        public int Progress;
        public Dictionary<GameCurrencyConstants, int> UnlockPrice = new Dictionary<GameCurrencyConstants, int>();
    }

    public Titan Titan = new Titan();
    public HashSet<int> DeselectedUnits = new HashSet<int>();
    public HashSet<int> DeselectedSpells = new HashSet<int>();
    public List<int> SkillSelections = new List<int>();
    public List<TitanSkinInfo> OwnedSkins = new List<TitanSkinInfo>();
    public TitanSkinInfo SelectedSkinInfo = new TitanSkinInfo();
}
