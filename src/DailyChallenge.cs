using System;
using System.Collections.Generic;

/// <summary>
/// Today's challenge: its reward can be claimed while the state is Available, until EndTime.
/// </summary>
public class DailyChallenge
{
    /// <summary>
    /// Same values as the DTO's DailyChallengeRewardStateType.
    /// </summary>
    public enum DailyChallengeRewardState
    {
        Unavailable = 1,
        Available,
        Claimed
    }

    public List<RewardItem> rewards = new List<RewardItem>();
    public DailyChallengeRewardState state = DailyChallengeRewardState.Unavailable;
    public DateTime EndTime = DateTime.MaxValue;
}
