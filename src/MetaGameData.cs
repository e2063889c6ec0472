using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The static data of everything around the match: levels, shop, prices, ancients, tournaments,
/// tips. GameData.Convert turns it into the game's model.
/// </summary>
[Serializable]
public class MetaGameData
{
    public GeneralData generalData = new GeneralData();
    public LevelContent LevelsContent = new LevelContent();
    public AncientProperties ancientProperties = new AncientProperties();
    public ProfanityList ProfanityList = new ProfanityList();
    public DailyChallengeRewardData dailyChallengeReward = new DailyChallengeRewardData();

    public List<PurchasebleBundlePack> ConsumableBundles = new List<PurchasebleBundlePack>();
    public List<VideoBundlePack> VideoConsumableBundles = new List<VideoBundlePack>();
    public VideoBundlePack MainScreenVideoBundle = new VideoBundlePack();
    public List<MysteryBoxShopBundle> AncientBoxBundles = new List<MysteryBoxShopBundle>();
    public List<AncientBoxProperty> AncientBoxProperties = new List<AncientBoxProperty>();
    public AncientBoxes AncientBoxesSettings = new AncientBoxes();

    public Dictionary<GameCurrencyConstants, GameCurrencyEnumProperties> GameCurrencyProperties = new Dictionary<GameCurrencyConstants, GameCurrencyEnumProperties>();
    public Dictionary<ConsumableConstants, ConsumableConstantsProperties> ConsumableProperties = new Dictionary<ConsumableConstants, ConsumableConstantsProperties>();
    public Dictionary<UpgradeablesConstants, UpgradeablesConstantsProperties> UpgradeablesProperties = new Dictionary<UpgradeablesConstants, UpgradeablesConstantsProperties>();
    public Dictionary<DestructibleStatType, DestructibleStatTypeEnumProperties> DestructibleStatTypeEnumProperties = new Dictionary<DestructibleStatType, DestructibleStatTypeEnumProperties>();

    /// <summary>
    /// Index is the rank a tournament participant holds; at least one is needed.
    /// </summary>
    public List<TournamentRank> TournamentRanks = new List<TournamentRank>();
    public List<GameplayTips> GameTips = new List<GameplayTips>();
    public Dictionary<string, CelebrationProperty> CelebrationProperties = new Dictionary<string, CelebrationProperty>();
    public PostTutorialMatches PostTutorials = new PostTutorialMatches();

    [Serializable]
    public class GeneralData
    {
        public int DeselectUnitLimit;
        public int DeselectSpellLimit;
        public TimeSpan NotificationTimeLowerBound;
        public TimeSpan NotificationTimeUpperBound;
        public TimeSpan DailyChallengeReminderUTCTime;
        public TimeSpan TimeUntilTournamentFinishedReminder;
        public TimeSpan TournamentRefreshTime;
        /// <summary>
        /// x: the shortest name, y: the longest.
        /// </summary>
        public Vector2 MinMaxRenameCharacters = new Vector2(3f, 16f);
        public int MaxManaChargesPerGame;
        public int MaxPowerChargesPerGame;
        /// <summary>
        /// After this many lost matches in a row the next opponent is the computer, at
        /// PercentageDifficultyGuaranteedAI of the player's AI difficulty.
        /// </summary>
        public int NumberOfmatchesUntilGuaranteedAI;
        public float PercentageDifficultyGuaranteedAI = 1f;
    }

    /// <summary>
    /// levelUps in ascending order of experienceNeeded; past the last, every paragons.experienceNeeded
    /// of paragon experience gives paragons.rewards.
    /// </summary>
    [Serializable]
    public class LevelContent
    {
        public List<LevelUpData> levelUps = new List<LevelUpData>();
        public LevelUpData paragons = new LevelUpData();
    }
}
