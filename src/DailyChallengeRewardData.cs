using System;
using System.Collections.Generic;

/// <summary>
/// What completing the daily challenge gives.
/// </summary>
[Serializable]
public class DailyChallengeRewardData
{
    public List<RewardItem> Rewards = new List<RewardItem>();
}
