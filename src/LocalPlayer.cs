using System;
using System.Collections.Generic;

/// <summary>
/// The player's profile as the client shows it. GameData.Convert builds it from the server's
/// PlayerResponse; the default instance has every dictionary filled and empty leaderboards, so
/// screens can read it before the first answer.
/// </summary>
public class LocalPlayer
{
    public enum ExperienceType
    {
        Normal,
        Paragon
    }

    /// <summary>
    /// Codes of the one-time claimables (ClaimOneTime).
    /// </summary>
    public static class OneTimeClaim
    {
        public const string MysteryBoxClaim = "MysteryBoxClaim";
        public const string LikeSpellbindersPage = nameof(LikeSpellbindersPage);
        public const string FirstHealthUpgrade = "FirstHealthUpgrade";
    }

    public static readonly ExperienceType[] ExperienceTypes = (ExperienceType[])Enum.GetValues(typeof(ExperienceType));
    public static readonly GameCurrencyConstants[] GameCurrencyTypes = (GameCurrencyConstants[])Enum.GetValues(typeof(GameCurrencyConstants));
    public static readonly ConsumableConstants[] ConsumableTypes = (ConsumableConstants[])Enum.GetValues(typeof(ConsumableConstants));
    public static readonly UpgradeablesConstants[] UpgradeablesTypes = (UpgradeablesConstants[])Enum.GetValues(typeof(UpgradeablesConstants));

    public string PlayerId = string.Empty;
    public string Name = string.Empty;
    public string Country = string.Empty;
    public int ZoneId;
    public float AIDifficulty;
    public int BattlePoints;
    public int CurrentWinStreak;
    public int MatchmakingRating;
    public int SkillUnlockedSoFar;
    public int TotalMatchesPlayed;
    public int TutorialMatches;
    public bool TutorialCompleted;
    public bool WonLastGame;
    public bool MadeAnyInAppPurhcase;
    public DateTime CurrentlyPlaying = DateTime.MinValue;

    /// <summary>
    /// Kept on the client only: losses in a row since the last win (LocalPlayerManager.FinishGame).
    /// </summary>
    public int LostStreak;

    public IDictionary<GameCurrencyConstants, int> currency = Filled(GameCurrencyTypes);
    public IDictionary<ConsumableConstants, int> Consumables = Filled(ConsumableTypes);
    public IDictionary<UpgradeablesConstants, int> CurrentUpgradeValues = Filled(UpgradeablesTypes);
    public IDictionary<UpgradeablesConstants, int> MaximumUpgradeValues = Filled(UpgradeablesTypes);
    public Dictionary<ExperienceType, LevelUpData> levels = new Dictionary<ExperienceType, LevelUpData>
    {
        { ExperienceType.Normal, new LevelUpData() },
        { ExperienceType.Paragon, new LevelUpData() }
    };
    public Dictionary<string, bool> abTests = new Dictionary<string, bool>();
    public Dictionary<TitanData, TitanSelection> OwnedTitans = new Dictionary<TitanData, TitanSelection>();
    public TitanSelection SelectedTitan = new TitanSelection();
    public IDictionary<AncientUnit, AncientUnitSelection> AncientUnitSelections = new Dictionary<AncientUnit, AncientUnitSelection>();
    public HashSet<string> OneTimeClaimables = new HashSet<string>();
    public HashSet<string> TipsSeen = new HashSet<string>();
    public Tournament Tournament = new Tournament();
    public DailyChallenge DailyChallenge = new DailyChallenge();
    public Rewards Rewards = new Rewards();

    /// <summary>
    /// Fetched apart from the profile, so they are kept on the client (see operator +).
    /// </summary>
    public LeaderBoard GlobalLeaderBoard = new LeaderBoard();
    public LeaderBoard LocalLeaderBoard = new LeaderBoard();

    static IDictionary<T, int> Filled<T>(T[] keys)
    {
        Dictionary<T, int> result = new Dictionary<T, int>();
        foreach (T key in keys)
        {
            result.Add(key, 0);
        }
        return result;
    }

    /// <summary>
    /// A copy whose counters can change without touching this player: the number dictionaries,
    /// the levels and the ancient selections are new; the rest is shared.
    /// </summary>
    LocalPlayer Copy()
    {
        LocalPlayer copy = (LocalPlayer)MemberwiseClone();
        copy.currency = new Dictionary<GameCurrencyConstants, int>(currency);
        copy.Consumables = new Dictionary<ConsumableConstants, int>(Consumables);
        copy.CurrentUpgradeValues = new Dictionary<UpgradeablesConstants, int>(CurrentUpgradeValues);
        copy.MaximumUpgradeValues = new Dictionary<UpgradeablesConstants, int>(MaximumUpgradeValues);
        copy.levels = new Dictionary<ExperienceType, LevelUpData>();
        foreach (KeyValuePair<ExperienceType, LevelUpData> pair in levels)
        {
            copy.levels.Add(pair.Key, new LevelUpData { level = pair.Value.level, experienceNeeded = pair.Value.experienceNeeded, rewards = pair.Value.rewards });
        }
        copy.AncientUnitSelections = new Dictionary<AncientUnit, AncientUnitSelection>();
        foreach (KeyValuePair<AncientUnit, AncientUnitSelection> pair in AncientUnitSelections)
        {
            copy.AncientUnitSelections.Add(pair.Key, new AncientUnitSelection { unit = pair.Value.unit, UpgradeLevel = pair.Value.UpgradeLevel, AncientTokens = pair.Value.AncientTokens });
        }
        return copy;
    }

    /// <summary>
    /// Combines a new profile from the server (left) with the one held so far (right): the left
    /// side's values, the pending rewards of both, and the right side's client-only values
    /// (LostStreak and the leaderboards). With no new profile the old one stands, its pending
    /// rewards added back, so that LocalPlayerManager.SetModel, which takes them off again, leaves
    /// it as it was.
    /// </summary>
    public static LocalPlayer operator +(LocalPlayer player, LocalPlayer old)
    {
        if (player == null)
        {
            return old == null ? null : old + old.Rewards.TotalRewards;
        }
        if (old == null)
        {
            return player;
        }
        LocalPlayer result = player.Copy();
        result.Rewards = new Rewards() + player.Rewards + old.Rewards;
        result.LostStreak = old.LostStreak;
        result.GlobalLeaderBoard = old.GlobalLeaderBoard;
        result.LocalLeaderBoard = old.LocalLeaderBoard;
        return result;
    }

    public static LocalPlayer operator +(LocalPlayer player, RewardBranch rewards)
    {
        return Apply(player, rewards, 1);
    }

    public static LocalPlayer operator -(LocalPlayer player, RewardBranch rewards)
    {
        return Apply(player, rewards, -1);
    }

    /// <summary>
    /// Adds (sign 1) or takes off (sign -1) every kind of reward in the branch: currencies,
    /// experience (levels[type].experienceNeeded; the caller recomputes the levels), battle points
    /// with their bonus (the player's and its tournament entry's), rating, consumables, upgrade
    /// maxima, skill unlocks and ancient tokens.
    /// </summary>
    static LocalPlayer Apply(LocalPlayer player, RewardBranch rewards, int sign)
    {
        LocalPlayer result = player.Copy();
        foreach (KeyValuePair<GameCurrencyConstants, int> pair in rewards.CurrencyRewardItems)
        {
            int amount;
            result.currency.TryGetValue(pair.Key, out amount);
            result.currency[pair.Key] = amount + sign * pair.Value;
        }
        foreach (KeyValuePair<ExperienceType, XPRewardItem> pair in rewards.XPRewardItems)
        {
            result.levels[pair.Key].experienceNeeded += sign * pair.Value.Amount;
        }
        foreach (KeyValuePair<ConsumableConstants, ConsumableRewardItem> pair in rewards.ConsumableRewarditems)
        {
            result.Consumables[pair.Key] += sign * pair.Value.Amount;
        }
        foreach (KeyValuePair<UpgradeablesConstants, UpgradeRewardItem> pair in rewards.UpgradeRewardItems)
        {
            result.MaximumUpgradeValues[pair.Key] += sign * pair.Value.Amount;
        }
        foreach (AncientTokenRewardItem item in rewards.AncientunitTokenRewardItems)
        {
            foreach (AncientUnitSelection selection in result.AncientUnitSelections.Values)
            {
                if (selection.unit.unitData.ID == item.AncientId)
                {
                    selection.AncientTokens += sign * item.Amount;
                }
            }
        }
        result.BattlePoints += sign * (rewards.BattlePointRewardItem.Amount + rewards.BattlePointRewardItem.Bonus);
        // The tournament entry is shown too (the results screen's stars fly the match's points into it).
        result.Tournament.you.BattlePoints += sign * (rewards.BattlePointRewardItem.Amount + rewards.BattlePointRewardItem.Bonus);
        result.MatchmakingRating += sign * rewards.MMRRewardItem.Amount;
        result.SkillUnlockedSoFar += sign * rewards.SkillRewardItem.Amount;
        return result;
    }
}
