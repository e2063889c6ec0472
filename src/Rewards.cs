/*
 * Groups reward totals by source, one RewardBranch per RewardsListType, and combines them with
 * RewardBranch's + operator.
 */
using System;
using System.Collections.Generic;

public class Rewards
{
    public enum RewardsListType
    {
        Store,
        LevelUp,
        AncientUpgrade,
        TutorialRewards,
        OneTimeClaimables,
        TournamentRewards,
        DailyChallengeRewards,
        Misc,
        InApp,
        Battle,
        VideoAd,
        TitanRelated
    }

    Dictionary<RewardsListType, RewardBranch> rewardz = new Dictionary<RewardsListType, RewardBranch>();

    /// <summary>
    /// Cached enum values; they fix the iteration order of every loop in this class.
    /// </summary>
    public static RewardsListType[] rewardsListTypes = (RewardsListType[])Enum.GetValues(typeof(RewardsListType));

    public Rewards()
    {
        // Every type gets a branch up front, so the indexer's get never misses a key.
        foreach (RewardsListType type in rewardsListTypes)
            rewardz.Add(type, new RewardBranch());
    }

    public RewardBranch TotalRewards
    {
        get
        {
            RewardBranch totalRewards = new RewardBranch();

            foreach (RewardsListType type in rewardsListTypes)
            {
                // Starts from a new RewardBranch and adds the branches in rewardsListTypes order.
                totalRewards += rewardz[type];
            }

            return totalRewards;
        }
    }

    public RewardBranch this[RewardsListType type]
    {
        get { return rewardz[type]; }
        set { rewardz[type] = value; }
    }

    /// <summary>
    /// Changes and returns the left operand: each of OldRew's branches is added into the matching
    /// branch of newRew, so a + b alters a.
    /// </summary>
    public static Rewards operator +(Rewards newRew, Rewards OldRew)
    {
        foreach (RewardsListType type in rewardsListTypes)
        {
            newRew[type] += OldRew[type];
        }
        return newRew;
    }
}
