using System;
using System.Collections.Generic;

/// <summary>
/// A player level: the experience it starts at and what reaching it gives.
/// </summary>
[Serializable]
public class LevelUpData
{
    public int level;
    public int experienceNeeded;
    public List<RewardItem> rewards = new List<RewardItem>();
}
