using UnityEngine;

/// <summary>
/// A tournament placing; Amount is the rank tier.
/// </summary>
public class TournamentRewardItem : RewardItem
{
    public override string RewardTitle
    {
        get
        {
            return Title(StringID.CELEBRATION_TOURNAMENT);
        }
    }
}
