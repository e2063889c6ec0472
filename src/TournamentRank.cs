using System;
using System.Collections.Generic;

/// <summary>
/// A tournament tier (0 is the first) with its trophy sprites and the rewards for ending in it.
/// </summary>
[Serializable]
public class TournamentRank
{
    public int Tier;
    public string IconName = string.Empty;
    public string SmallIconName = string.Empty;
    public List<RewardItem> rewards = new List<RewardItem>();
}
