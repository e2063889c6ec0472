using UnityEngine;

/// <summary>
/// The island mastery of one titan skin; the title names the skin.
/// </summary>
public class IslandUnlockRewardItem : RewardItem
{
    public TitanData TitanData;
    public TitanSkinData SkinData;

    public override string RewardTitle
    {
        get
        {
            return string.Format(Strings.Get(StringID.CELEBRATION_ISLANDUNLOCK), SkinData != null ? SkinData.localizedName : string.Empty);
        }
    }
}
