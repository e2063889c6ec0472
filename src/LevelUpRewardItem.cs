using UnityEngine;

/// <summary>
/// A new player level; Amount is the level and profilePicture the player's picture, if any.
/// </summary>
public class LevelUpRewardItem : RewardItem
{
    public Texture profilePicture;

    public override string RewardTitle
    {
        get
        {
            return Title(StringID.CELEBRATION_LEVEL_UP);
        }
    }
}
