/*
 * Turns static game configuration and server responses into client-side models, and turns some of
 * them back. The static Convert builds a GameData from StaticGameData: it puts together titans
 * with their units and spells in tutorial order, collects ancient units, and assigns skill point
 * groups to skill rewards. That instance is then the lookup table for the instance converters.
 * These map a PlayerResponse to a LocalPlayer and also build leaderboards, tournaments, shop
 * products and reward lists, resolving titan, ancient, skill and box references against its lists.
 * Level helpers treat each level's experienceNeeded as a threshold on a normal track and switch to
 * a repeating paragon track once the last normal level is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InAppPurchase;
using Seltalio.IAP;
using Seltalio.Titan;
using Seltalio.Titan.Service.DTO.Common;
using Seltalio.Titan.Service.DTO.CoreGame;
using Seltalio.Titan.Service.DTO.Player;
using UnityEngine;

[Serializable]
public class GameData
{
    /// <summary>
    /// Field initializers have already created the four property dictionaries when this body runs.
    /// The body seeds each one with a default properties entry per enum value, tagged with its
    /// type, so lookups such as UpgradeEffectiveValue find a key even on an instance not built from
    /// static data. The static Convert replaces these dictionaries through its object initializer,
    /// which runs after this constructor.
    /// </summary>
    public GameData()
    {
        //Default property

        foreach (ConsumableConstants type in LocalPlayer.ConsumableTypes)
        {
            ConsumablesEnumProperties.Add(type, new ConsumableConstantsProperties {type = type});
        }
        // Unlike the other three loops, this one takes every value of the enum rather than a type
        // list kept on LocalPlayer.
        foreach (DestructibleStatType type in Enum.GetValues(typeof(DestructibleStatType)))
        {
            DestructibleStatTypeEnumProperties.Add(type, new DestructibleStatTypeEnumProperties {type = type});
        }
        foreach (UpgradeablesConstants type in LocalPlayer.UpgradeablesTypes)
        {
            UpgradablesEnumProperties.Add(type, new UpgradeablesConstantsProperties{type = type});
        }
        foreach (GameCurrencyConstants type in LocalPlayer.GameCurrencyTypes)
        {
            GameCurrencyEnumProperties.Add(type, new GameCurrencyEnumProperties {type = type});
        }
    }

    /// <summary>
    /// Normal-track level thresholds. GetLevelFromXp picks the last entry whose experienceNeeded is
    /// at most the player's experience, so entries are expected in ascending threshold order.
    /// HasReachedMaxNormalLevels reads the final entry, so it needs the list to be non-empty.
    /// </summary>
    public List<LevelUpData> Levels = new List<LevelUpData>();
    /// <summary>
    /// Paragon track. Its experienceNeeded is the span of one repeating paragon level, used as the
    /// modulus in GetLowerBoundLevel and GetUpperBoundLevel. Its rewards are attached to every
    /// paragon level.
    /// </summary>
    public LevelUpData Paragons = new LevelUpData();
    public List<Titan> Titans = new List<Titan>();
    public List<AncientUnit> AncientsUnits = new List<AncientUnit>();
    public List<UnitData> AllUnits = new List<UnitData>();
    public List<SkillPointGroupData> Skills = new List<SkillPointGroupData>();
    public List<GameplayTips> GameTips = new List<GameplayTips>();
    public List<AncientBoxProperty> AncientBoxesProperties = new List<AncientBoxProperty>();
    public List<MysteryBoxShopBundle> AncientBundles = new List<MysteryBoxShopBundle>();
    public AncientBoxes AncientBoxesSettings = new AncientBoxes();
    public List<TournamentRank> TournamentRanks = new List<TournamentRank>();
    public DailyChallengeRewardData DailyChallengeReward = new DailyChallengeRewardData();
    public List<PurchasebleBundlePack> ConsumableBundles = new List<PurchasebleBundlePack>();
    public List<VideoBundlePack> VideoBundles = new List<VideoBundlePack>();
    public VideoBundlePack FrontScreenVideoBundle = new VideoBundlePack();
    public Dictionary<string, CelebrationProperty> CelebrationProperties = new Dictionary<string, CelebrationProperty>();
    public PostTutorialMatches PostMatches = new PostTutorialMatches();
    /// <summary>
    /// The static Convert sets this to the number of tutorial matches. A player counts as done with
    /// the tutorial once TutorialStep reaches it.
    /// </summary>
    public int WinsNeededToCompleteTutorial;
    /// <summary>
    /// For each A/B test key, the percentage of players that Convert(PlayerResponse) puts in the
    /// test group; it is clamped to 0..100 when read.
    /// </summary>
    public Dictionary<string, Int32> abPercentages = new Dictionary<string, Int32>();

    /// <summary>
    /// Private time-of-day window for notifications. Only the static Convert sets it, so on a
    /// default instance both bounds are zero.
    /// </summary>
    TimeSpan NotificationTimeLowerBound;
    TimeSpan NotificationTimeUpperBound;
    public TimeSpan DailyChallengeReminderUTCTime;
    public TimeSpan TimeUntilTournamentFinishedReminder;
    public TimeSpan TournamentRefreshTime;

    /// <summary>
    /// The capacities are only hints; the constructor fills one entry per listed type.
    /// </summary>
    public Dictionary<GameCurrencyConstants, GameCurrencyEnumProperties> GameCurrencyEnumProperties = new Dictionary<GameCurrencyConstants, GameCurrencyEnumProperties>(LocalPlayer.GameCurrencyTypes.Length);
    public Dictionary<ConsumableConstants, ConsumableConstantsProperties> ConsumablesEnumProperties = new Dictionary<ConsumableConstants, ConsumableConstantsProperties>(LocalPlayer.ConsumableTypes.Length);
    public Dictionary<UpgradeablesConstants, UpgradeablesConstantsProperties> UpgradablesEnumProperties = new Dictionary<UpgradeablesConstants, UpgradeablesConstantsProperties>(LocalPlayer.UpgradeablesTypes.Length);
    /// <summary>
    /// Its y component is the maximum rename length passed to ProfanityList.GetOptimizedList in the
    /// static Convert.
    /// </summary>
    public Vector2 MinMaxRenameCharacters;
    public int DESELECTED_UNIT_LIMIT;
    public int DESELECTED_SPELL_LIMIT;
    public Dictionary<DestructibleStatType, DestructibleStatTypeEnumProperties> DestructibleStatTypeEnumProperties = new Dictionary<DestructibleStatType, DestructibleStatTypeEnumProperties>();

    public ProfanityList Profanity = new ProfanityList();

    /// <summary>
    /// Pairs each store product with the request result at the same index and sorts it into a
    /// currency pack or a titan pack. AllItems receives every pack in input order, while
    /// CurrencyPacks is sorted afterwards. A product with neither a currency payout nor a titan
    /// identifier above -1 is dropped.
    /// </summary>
    public ShopProducts ConvertShopProducts(List<Product> products, List<ProductRequestResultInfo> productInfos)
    {
        ShopProducts result = new ShopProducts();
        // Both lists are walked together and the loop stops at the shorter one, so extra entries
        // in either list are ignored. The two lists must be in matching order.
        for (int i = 0; i < products.Count && i < productInfos.Count; i++)
        {
            Product product = products[i];
            ProductRequestResultInfo info = productInfos[i];
            // A currency payout takes precedence: a product with gold or tokens and also a titan
            // identifier becomes a currency pack only.
            if (product.tokenPayout > 0 ||
                product.goldPayout > 0)
            {
                ShopProducts.CurrencyPack pack = new ShopProducts.CurrencyPack(product, info);
                
                result.CurrencyPacks.Add(pack);

                result.AllItems.Add(pack);
            }
            else if (product.titanIdentifier > -1)
            {
                // An identifier with no matching titan still yields a pack, built on an empty
                // TitanData.
                Titan titan = Titans.Find(x => x.titanData.ID == product.titanIdentifier);
                ShopProducts.TitanPack pack = new ShopProducts.TitanPack(product, info, titan != null ? titan.titanData : new TitanData());
                result.TitanPacks.Add(pack);

                result.AllItems.Add(pack);
            }
        }

        // Comparator: a pack with fewer distinct reward currencies sorts first. On a tie it walks
        // GameCurrencyTypes in order and decides at the first currency that either pack holds.
        result.CurrencyPacks.Sort((pack, pack2) =>
        {

            int sort = pack.currencyRewards.Count.CompareTo(pack2.currencyRewards.Count);
            if (sort == 0)//Prio 1 showcases more currencies, gold, towns and titan tokens
            {
                foreach (var type in LocalPlayer.GameCurrencyTypes)
                {
                    if (pack.currencyRewards.ContainsKey(type))
                    {
                        // At the first type this pack holds: if the other pack lacks it,
                        // true.CompareTo(false) is 1 and this pack sorts after. If both hold it,
                        // the smaller amount comes first, so two packs of one shared currency with
                        // 100 and 200 sort 100 first. Types later in the list are not examined.
                        sort = true.CompareTo(pack2.currencyRewards.ContainsKey(type));
                        if (sort == 0)
                        {
                            sort = pack.currencyRewards[type].Amount.CompareTo(pack2.currencyRewards[type].Amount);
                            if (sort == 0)
                            {
                                // With the same currency and the same amount, an ordinal product
                                // id comparison still gives equal-looking packs a fixed order.
                                return string.Compare(pack.ProductId, pack2.ProductId, StringComparison.Ordinal);
                            }
                        }

                        return sort;
                    }
                    else
                    {
                        // This pack lacks the type. If the other holds it, false.CompareTo(true)
                        // is -1 and this pack sorts first; if neither holds it, the walk moves on
                        // to the next type.
                        sort = false.CompareTo(pack2.currencyRewards.ContainsKey(type));
                        if (sort != 0)
                        {
                            return sort;
                        }
                    }
                }

            }
            // Reached when the reward counts differ, or when neither pack holds any listed type,
            // which leaves 0.
            return sort;
        });

        return result;
    }
    /// <summary>
    /// Maps the matchmaking opponent field by field. A null response yields a default AI rather
    /// than null.
    /// </summary>
    public static AI ConvertAi(FakePlayerResponse ai)
    {
        if (ai != null)
        {
            return new AI
            {
                Name = ai.Name,
                Country = ai.Country,
                MatchmakingRating = ai.Rating
            };
        }
        else
        {
            return new AI();
        }
    }
    /// <summary>
    /// Builds the LocalPlayer from a server player snapshot, resolving titans, ancients, levels,
    /// consumables, A/B groups, rewards and the tournament against this GameData's lists. A null
    /// response gives a default LocalPlayer.
    /// </summary>
    public LocalPlayer Convert(PlayerResponse player)
    {
        if (player != null)
        {
            // Titan selections are built first because both OwnedTitans and SelectedTitan read
            // from this dictionary, which is keyed by the shared TitanData objects in Titans.
            Dictionary<TitanData, TitanSelection> titansInfo = Convert(player.SkillsUnlocked, player.Titans);
            HashSet<string> claimedAchievements = new HashSet<string>();

            for (int i = 0; i < player.OneTimeClaimables.Count; i++)
            {
                claimedAchievements.Add(player.OneTimeClaimables[i]);
            }

            HashSet<string> tipsSeen = new HashSet<string>();

            for (int i = 0; i < player.TipsSeen.Count; i++)
            {
                tipsSeen.Add(player.TipsSeen[i]);
            }
            // Writes the player's selected titan data into every upgrade reward of the shared
            // Levels list. This GameData is therefore changed by each conversion, and the last
            // converted player's titan is the one left in place.
            foreach (LevelUpData levelUp in Levels)
            {
                foreach (RewardItem item in levelUp.rewards)
                {
                    if (item is UpgradeRewardItem)
                    {
                        ((UpgradeRewardItem)item).titanData = Titans.Find(x => x.titanData.ID == player.TitanSelected).titanData;
                    }
                }
            }

            // Every configured ancient gets a selection. An ancient with no server entry for this
            // player keeps the selection's default tokens and upgrade level.
            Dictionary<AncientUnit, AncientUnitSelection> selections = new Dictionary<AncientUnit, AncientUnitSelection>();
            foreach (AncientUnit ancient in AncientsUnits)
            {
                AncientUnitSelection selection = new AncientUnitSelection
                {
                    unit = ancient
                };

                if (player.AncientUnits.ContainsKey(ancient.unitData.ID))
                {
                    AncientUnitData ancientData = player.AncientUnits[ancient.unitData.ID];

                    selection.AncientTokens = ancientData.AncientTokens;
                    selection.UpgradeLevel = ancientData.UpgradeLevel;
                }

                selections.Add(ancient, selection);
            }

            // Both experience tracks are first keyed with placeholders, then Normal and Paragon
            // are replaced from the player's experience. In the results experienceNeeded holds the
            // player's actual experience, not a threshold.
            Dictionary<LocalPlayer.ExperienceType, LevelUpData> levels = new Dictionary<LocalPlayer.ExperienceType, LevelUpData>();
            foreach (LocalPlayer.ExperienceType type in LocalPlayer.ExperienceTypes)
            {
                levels.Add(type, new LevelUpData());
            }
            levels[LocalPlayer.ExperienceType.Normal] = GetLevelFromXp(LocalPlayer.ExperienceType.Normal, player.Experience);
            levels[LocalPlayer.ExperienceType.Paragon] = GetLevelFromXp(LocalPlayer.ExperienceType.Paragon, player.ParagonExperience);

            // Every consumable type starts at 0 so lookups never miss; only the four types the
            // server reports are then overwritten.
            IDictionary<ConsumableConstants, int> consumables = new Dictionary<ConsumableConstants, int>();
            foreach (ConsumableConstants type in LocalPlayer.ConsumableTypes)
            {
                consumables.Add(type, 0);
            }
            consumables[ConsumableConstants.ManaCharge] = player.ManaCharges;
            consumables[ConsumableConstants.PowerCharge] = player.PowerCharges;
            consumables[ConsumableConstants.BattlePointBoost] = player.GamesWithBattlePointBooster;
            consumables[ConsumableConstants.ExperienceBoost] = player.GamesWithExperienceBooster;

            // Each A/B key gets a yes/no membership. The generator is seeded with the hash of the
            // player id joined to the key, so one player's draw for one key repeats across
            // conversions as long as the runtime's string hash is stable. Different keys draw
            // independently.
            Dictionary<string, bool> abTests = new Dictionary<string, bool>(abPercentages.Count);
            var abKeys = new List<string>(abPercentages.Keys);
            foreach(var abKey in abKeys) { 
                var rand = new System.Random((player.PlayerId+abKey).GetHashCode());
                // rand.Next(0,100) returns 0..99, so a percentage of 30 puts draws 0..29 in the
                // group, 30 of 100 outcomes. Clamping makes 150 act as 100, always in, and -5 act
                // as 0, never in.
                abTests.Add(abKey, rand.Next(0,100) < Mathf.Clamp(abPercentages[abKey], 0, 100));
            }

            // A null BlockedFromStartingNewGameUntil becomes DateTime.MinValue before conversion
            // to local time. SelectedTitan falls back to an empty TitanSelection when the selected
            // titan is not among the owned ones. TutorialCompleted compares TutorialStep against
            // WinsNeededToCompleteTutorial. DailyChallenge takes its rewards from
            // DailyChallengeReward and casts the server reward state numerically, so the two enums
            // must keep matching values.
            return new LocalPlayer
            {
                AIDifficulty = player.ArtificialIntelligenceLevel,
                AncientUnitSelections = selections,
                BattlePoints = player.BattlePoints,
                CurrentlyPlaying = (player.BlockedFromStartingNewGameUntil ?? DateTime.MinValue).ToLocalTime(),
                CurrentUpgradeValues = Convert(player.CurrentUpgradeLevels),
                CurrentWinStreak = player.CurrentWinStreak,
                MaximumUpgradeValues = Convert(player.MaximumUpgradeLevels),
                abTests = abTests,
                currency = Convert(player.Wallet),
                OwnedTitans = titansInfo,
                levels = levels,
                MadeAnyInAppPurhcase = player.MadeAnyInAppPurchase,
                PlayerId = player.PlayerId,
                SelectedTitan = titansInfo.ContainsKey(Titans.Find(x => x.titanData.ID == player.TitanSelected).titanData) ? titansInfo[Titans.Find(x => x.titanData.ID == player.TitanSelected).titanData] : new TitanSelection(),
                TutorialCompleted = player.TutorialStep >= WinsNeededToCompleteTutorial,
                Rewards = DecorateRewards(player),
                Tournament = Convert(player.Tournament, player),
                SkillUnlockedSoFar = player.SkillsUnlocked,
                MatchmakingRating = player.Rating,
                Consumables = consumables,
                TotalMatchesPlayed = player.NumberOfGamesPlayed,
                OneTimeClaimables = claimedAchievements,
                Name = player.Name,
                TutorialMatches = player.TutorialStep,
                Country = player.Country,
                DailyChallenge = new DailyChallenge
                {
                    rewards = this.DailyChallengeReward.Rewards,
                    state = (DailyChallenge.DailyChallengeRewardState)player.DailyChallengeReward,
                    EndTime = player.DailyChallengeEnd.ToLocalTime()
                },
                TipsSeen = tipsSeen,
                WonLastGame = player.WonLastGame,
                ZoneId = player.ZoneId
            };
        }
        else
        {
            return new LocalPlayer();
        }
    }

    /// <summary>
    /// Keeps a time whose time of day lies within the inclusive window and otherwise moves it to
    /// the upper bound on the same calendar day. With a 09:00-21:00 window, 15:00 is kept, while
    /// 07:00 and 23:30 both become 21:00 that day; the latter moves earlier. With both bounds zero,
    /// as on a default instance, only midnight is kept and any other time becomes midnight of that
    /// date.
    /// </summary>
    public DateTime GenerateNotificationTimeBasedonBounds(DateTime date)
    {
        TimeSpan offsetTime = date - date.Date;

        if (offsetTime >= NotificationTimeLowerBound && offsetTime <= NotificationTimeUpperBound)
        {
            return date;
        }
        else
        {
            return date.Date + NotificationTimeUpperBound;
        }
    }
    /// <summary>
    /// Linear value of an upgrade at a tier: the tier times the type's multiplier plus its starting
    /// constant. Tier 3 with multiplier 2 and constant 10 gives 16. Should the sum carry a
    /// fraction, the int cast drops it. A type missing from UpgradablesEnumProperties makes the
    /// indexer throw KeyNotFoundException.
    /// </summary>
    public int UpgradeEffectiveValue(UpgradeablesConstants en, int upgradeTier)
    {
        return (int) ((upgradeTier * UpgradablesEnumProperties[en].upgradeMultipliers) + UpgradablesEnumProperties[en].startingUpgradeConstant);
    }
    #region Mapper
    /// <summary>
    /// Maps the server wallet to local currency keys, sparsely: a local currency type with no
    /// wallet entry is left out, so callers must check for the key. Server currencies with no
    /// counterpart in GameCurrencyTypes are ignored.
    /// </summary>
    static IDictionary<GameCurrencyConstants, int> Convert(IDictionary<CurrencyType, int> currency)
    {
        IDictionary<GameCurrencyConstants, int> properCur = new Dictionary<GameCurrencyConstants, int>();
        foreach (GameCurrencyConstants type in LocalPlayer.GameCurrencyTypes)
        {
            CurrencyType dbCurrencyType = type.Convert();
            if (currency.ContainsKey(dbCurrencyType))
            {
                properCur.Add(type, currency[dbCurrencyType]);
            }
        }
        return properCur;
    }
    /// <summary>
    /// Unlike the wallet mapping, this result is dense: every upgradeable type starts at 0 and
    /// server entries overwrite it, so a lookup never misses. If two server types convert to the
    /// same local type, the later one in enumeration order wins.
    /// </summary>
    static IDictionary<UpgradeablesConstants, int> Convert(IDictionary<UpgradeType, int> upgrades)
    {
        IDictionary<UpgradeablesConstants, int> upgradesNonSparse = new Dictionary<UpgradeablesConstants, int>();
        foreach (UpgradeablesConstants type in LocalPlayer.UpgradeablesTypes)
        {
            upgradesNonSparse.Add(type, 0);
        }

        foreach (KeyValuePair<UpgradeType, int> upgrade in upgrades)
        {
            upgradesNonSparse[upgrade.Key.Convert()] = upgrade.Value;
        }

        return upgradesNonSparse;
    }

    /// <summary>
    /// Builds the leaderboard view; a null response gives an empty LeaderBoard. Each row's level is
    /// computed from both experience tracks through GetCurrentLevel, so a row past the last normal
    /// level shows the paragon level instead.
    /// </summary>
    public LeaderBoard Convert(LeaderboardResponse leaderBoardResponse)
    {
        LeaderBoard leaderBoard = new LeaderBoard();
        if (leaderBoardResponse != null)
        {
            leaderBoard.you = new LeaderBoardPlayer
            {
                name = leaderBoardResponse.Player.Name,
                Country = leaderBoardResponse.Player.Country,
                RatingPoints = leaderBoardResponse.Player.RatingPoints,
                Rank = leaderBoardResponse.Player.Rank,
                levelData = GetCurrentLevel(new Dictionary<LocalPlayer.ExperienceType, LevelUpData>
                {
                    { LocalPlayer.ExperienceType.Normal, GetLevelFromXp(LocalPlayer.ExperienceType.Normal, leaderBoardResponse.Player.Experience) },
                    { LocalPlayer.ExperienceType.Paragon, GetLevelFromXp(LocalPlayer.ExperienceType.Paragon, leaderBoardResponse.Player.ParagonExperience) },
                })
            };
            leaderBoard.Players = new List<LeaderBoardPlayer>(leaderBoardResponse.Leaderboard.Count);
            foreach (LeaderboardPlayerResponse player in leaderBoardResponse.Leaderboard)
            {
                leaderBoard.Players.Add(new LeaderBoardPlayer()
                {
                    name = player.Name,
                    Country = player.Country,
                    RatingPoints = player.RatingPoints,
                    Rank = player.Rank,
                    levelData = GetCurrentLevel(new Dictionary<LocalPlayer.ExperienceType, LevelUpData>
                    {
                        { LocalPlayer.ExperienceType.Normal, GetLevelFromXp(LocalPlayer.ExperienceType.Normal, player.Experience) },
                        { LocalPlayer.ExperienceType.Paragon, GetLevelFromXp(LocalPlayer.ExperienceType.Paragon, player.ParagonExperience) },
                    })
                });
            }


            // The row that shares the player's rank is swapped for the 'you' object, so the list
            // and leaderboard.you then refer to one instance. Only the first row with that rank is
            // replaced, and with no match the list stays as sent.
            int index = leaderBoard.Players.FindIndex(x => x.Rank == leaderBoard.you.Rank);
            if (index > -1)
            {
                leaderBoard.Players[index] = leaderBoard.you;
            }

        }

        return leaderBoard;
    }

    /// <summary>
    /// Builds the tournament view. 'you' starts as a default ActivePlayer entry and is replaced by
    /// the participant the server marks as the active player, whose name and rating come from the
    /// player response. A null tournament yields no participants, an end date of DateTime.MaxValue
    /// and a count of 1.
    /// </summary>
    Tournament Convert(Seltalio.Titan.Service.DTO.Common.Tournament tournament, PlayerResponse yourPlayer)
    {

        TournamenPlayer you = new TournamenPlayer
        {
            playerType = TournamenPlayer.PlayerType.ActivePlayer
        };
        List<TournamenPlayer> players = new List<TournamenPlayer>(tournament != null ? tournament.Participants.Count : 0);
        if (tournament != null)
        {
            for (int i = 0; i < tournament.Participants.Count; i++)
            {
                TournamentParticipant partipant = tournament.Participants[i];
                // The participant type is cast numerically, so both enums must keep matching
                // values. Rank indexes TournamentRanks after clamping to the list's range: with
                // five ranks, a server rank of 7 maps to index 4 and -1 maps to 0.
                TournamenPlayer player = new TournamenPlayer
                {
                    BattlePoints = partipant.BattlePoints,
                    playerType = (TournamenPlayer.PlayerType)partipant.TournamentParticipantType,
                    name = partipant.Name,
                    FaceBookId = partipant.FacebookId,
                    Rank = TournamentRanks[Mathf.Clamp(partipant.Rank, 0, TournamentRanks.Count - 1)],
                    Rating = partipant.Rating,
                    levelData = GetCurrentLevel(new Dictionary<LocalPlayer.ExperienceType, LevelUpData>
                    {
                        { LocalPlayer.ExperienceType.Normal, GetLevelFromXp(LocalPlayer.ExperienceType.Normal, partipant.Experience) },
                        { LocalPlayer.ExperienceType.Paragon, GetLevelFromXp(LocalPlayer.ExperienceType.Paragon, partipant.ParagonExperience) },
                    })
                };

                // If several participants carry the active type, the last one becomes 'you'. The
                // same object is also added to Players, so the edits to name and rating show in
                // both places.
                if (player.playerType == TournamenPlayer.PlayerType.ActivePlayer)
                {
                    you = player;

                    you.name = yourPlayer.Name;
                    you.Rating = yourPlayer.Rating;
                }
                players.Add(player);
            }
        }

        return new Tournament
        {
            you = you,
            EndDate = tournament != null ? tournament.Finish.ToLocalTime() : DateTime.MaxValue,
            Players = players,
            Count = tournament != null ? tournament.Number : 1
        };
    }

    /// <summary>
    /// Turns one server-settings reward record into its typed client reward item. The amount
    /// carries over for every type except MysteryBox, which takes only the box id. A null ancient
    /// id becomes -1, and an unlisted type yields a plain RewardItem.
    /// </summary>
    public static RewardItem ConvertRewardFromServerSettings(RewardData reward)
    {
        switch (reward.type)
        {
            case RewardType.Experience:
                return new XPRewardItem
                {
                    Amount = reward.amount,
                    type = LocalPlayer.ExperienceType.Normal
                };
            case RewardType.ParagonExperience:
                return new XPRewardItem
                {
                    Amount = reward.amount,
                    type = LocalPlayer.ExperienceType.Paragon
                };
            case RewardType.Gold:
                return new CurrencyRewardItem
                {
                    Amount = reward.amount,
                    type = GameCurrencyConstants.Gold
                };
            case RewardType.BattlePoint:
                return new BattlePointRewardItem
                {
                    Amount = reward.amount,
                };
            case RewardType.RatingPoints:
                return new MMRRewardItem
                {
                    Amount = reward.amount
                };
            case RewardType.ManaCharge:
                return new ConsumableRewardItem
                {
                    Amount = reward.amount,
                    type = ConsumableConstants.ManaCharge
                };
            case RewardType.PowerCharge:
                return new ConsumableRewardItem
                {
                    Amount = reward.amount,
                    type = ConsumableConstants.PowerCharge
                };
            case RewardType.Token:
                return new CurrencyRewardItem
                {
                    Amount = reward.amount,
                    type = GameCurrencyConstants.Token
                };
            case RewardType.ManaUpgradeUnlock:
                return new UpgradeRewardItem
                {
                    type = UpgradeablesConstants.Mana,
                    Amount = reward.amount
                };
            case RewardType.HitPointUpgradeUnlock:
                return new UpgradeRewardItem
                {
                    type = UpgradeablesConstants.HitPoints,
                    Amount = reward.amount
                };
            case RewardType.SkillUnlock:
                return new SkillRewardItem
                {
                    Amount = reward.amount
                };
            case RewardType.TournamentRank:
                 return new TournamentRewardItem
                 {
                     Amount = reward.amount
                 };
            case RewardType.BattlePointBooster:
                return new ConsumableRewardItem
                {
                    Amount = reward.amount,
                    type = ConsumableConstants.BattlePointBoost
                };
            case RewardType.ExperienceBooster:
                return new ConsumableRewardItem
                {
                    Amount = reward.amount,
                    type = ConsumableConstants.ExperienceBoost
                };
            case RewardType.TitanPowerCapacityUpgradeUnlock:
                return new UpgradeRewardItem
                {
                    type = UpgradeablesConstants.PowerChargeCapacity,
                    Amount = reward.amount
                };
            case RewardType.ManaChargeCapacityUpgradeUnlock:
                return new UpgradeRewardItem
                {
                    type = UpgradeablesConstants.ManaChargeCapacity,
                    Amount = reward.amount
                };
            case RewardType.MysteryBox:
                return new AncientBoxRewardItem
                {
                    AncientBoxId = reward.AncientBoxId
                };
            case RewardType.AncientUnitToken:
                return new AncientTokenRewardItem
                {
                    Amount = reward.amount,
                    AncientId = reward.AncientId ?? -1
                };
            default:
                return new RewardItem();
        }
    }
    /// <summary>
    /// Converts each item through ConvertRewardToServerSettings, keeping list order and count.
    /// </summary>
    public static List<RewardData> ConvertRewardsToServerSettings(List<RewardItem> rewards)
    {
        List<RewardData> result = new List<RewardData>(rewards.Count);

        foreach (RewardItem item in rewards)
        {
            result.Add(ConvertRewardToServerSettings(item));
        }

        return result;
    }
    /// <summary>
    /// Maps a typed reward item back to a server record. Amount is always copied. The type is
    /// chosen by the item's runtime class and, for currency, consumable and upgrade items, also by
    /// their subtype. An item of no listed class, or a subtype with no branch, leaves type at
    /// RewardData's default. The first matching 'is' check decides, so the order of the checks
    /// matters if one reward class derives from another.
    /// </summary>
    public static RewardData ConvertRewardToServerSettings(RewardItem item)
    {
        RewardData result = new RewardData
        {
            amount = item.Amount
        };
        if (item is XPRewardItem)
        {
            result.type = RewardType.Experience;
        }
        else if (item is CurrencyRewardItem)
        {
            CurrencyRewardItem reward = (CurrencyRewardItem)item;
            if (reward.type == GameCurrencyConstants.Gold)
            {
                result.type = RewardType.Gold;
            }
            else if (reward.type == GameCurrencyConstants.Token)
            {
                result.type = RewardType.Token;
            }
        }
        else if (item is BattlePointRewardItem)
        {
            result.type = RewardType.BattlePoint;
        }
        else if (item is MMRRewardItem)
        {
            result.type = RewardType.RatingPoints;
        }
        else if (item is ConsumableRewardItem)
        {
            ConsumableRewardItem reward = (ConsumableRewardItem)item;
            if (reward.type == ConsumableConstants.ExperienceBoost)
            {
                result.type = RewardType.ExperienceBooster;
            }
            else if (reward.type == ConsumableConstants.BattlePointBoost)
            {
                result.type = RewardType.BattlePointBooster;
            }
            else if (reward.type == ConsumableConstants.ManaCharge)
            {
                result.type = RewardType.ManaCharge;
            }
            else if (reward.type == ConsumableConstants.PowerCharge)
            {
                result.type = RewardType.PowerCharge;
            }
        }
        else if (item is UpgradeRewardItem)
        {
            UpgradeRewardItem reward = (UpgradeRewardItem)item;
            if (reward.type == UpgradeablesConstants.ManaChargeCapacity)
            {
                result.type = RewardType.ManaChargeCapacityUpgradeUnlock;
            }
            else if (reward.type == UpgradeablesConstants.PowerChargeCapacity)
            {
                result.type = RewardType.TitanPowerCapacityUpgradeUnlock;
            }
            else if (reward.type == UpgradeablesConstants.Mana)
            {
                result.type = RewardType.ManaUpgradeUnlock;
            }
            else if (reward.type == UpgradeablesConstants.HitPoints)
            {
                result.type = RewardType.HitPointUpgradeUnlock;
            }
        }
        else if (item is SkillRewardItem)
        {
            result.type = RewardType.SkillUnlock;
        }
        else if (item is TournamentRewardItem)
        {
            result.type = RewardType.TournamentRank;
        }
        else if (item is AncientBoxRewardItem)
        {
            // Box and ancient-token records also carry their id, which the generic amount copy
            // does not cover.
            result.type = RewardType.MysteryBox;
            result.AncientBoxId = ((AncientBoxRewardItem) item).AncientBoxId;
        }
        else if (item is AncientTokenRewardItem)
        {
            result.type = RewardType.AncientUnitToken;
            result.AncientId = ((AncientTokenRewardItem)item).AncientId;
        }
        return result;
    }
    /// <summary>
    /// Maps an experience total to level data. On the normal track it takes the last threshold at
    /// or below the experience: thresholds 0, 100 and 250 with 180 experience give the 100 level.
    /// Below every threshold, a default LevelUpData supplies the level and rewards. On the paragon
    /// track the level is int.MaxValue, which the bound helpers use as the paragon marker. In both
    /// cases experienceNeeded is set to the experience itself, so the result stores progress, not a
    /// threshold.
    /// </summary>
    public LevelUpData GetLevelFromXp(LocalPlayer.ExperienceType type, int xp)
    {
        if (type == LocalPlayer.ExperienceType.Normal)
        {
            LevelUpData levelUp = Levels.FindLast(x => x.experienceNeeded <= xp) ?? new LevelUpData();
            return new LevelUpData
            {
                level = levelUp.level,
                experienceNeeded = xp,
                rewards = levelUp.rewards,
            };
        }
        else
        {
            return new LevelUpData
            {
                level = int.MaxValue,
                experienceNeeded = xp,
                rewards = this.Paragons.rewards
            };
        }
    }
    /// <summary>
    /// For each positive payout, produces a progress-bar span (start, end) measured in levels. The
    /// start is the fraction already earned in the current level; the end grows by 1 for each level
    /// crossed plus the fraction reached in the final level. Payouts of zero or less add no entry,
    /// so result indexes need not match the input. The level objects inside currentlevels are
    /// advanced in place, so each payout starts where the previous one ended and the caller's
    /// dictionary shows the final state.
    /// </summary>
    public List<Vector2> GenerateLevelUpProgressSequences(Dictionary<LocalPlayer.ExperienceType, LevelUpData> currentlevels, List<int> xpAmountToPayouts)
    {

        List<Vector2> result = new List<Vector2>();

        for (int i = 0; i < xpAmountToPayouts.Count; i++)
        {
            int xpAmountToPayout = xpAmountToPayouts[i];
            if (xpAmountToPayout > 0)
            {
                LevelUpData currentLevel = GetCurrentLevel(currentlevels);
                LevelUpData lowerBound = GetLowerBoundLevel(currentlevels);
                LevelUpData upperBound = GetUpperBoundLevel(currentlevels);

                // Fraction of the current level already earned: lower bound 100, upper bound 200
                // and current 150 give 0.5. The integer part is then stripped so the start lies in
                // 0..1 for non-negative progress.
                float eachstart = (float)(currentLevel.experienceNeeded - lowerBound.experienceNeeded) / (float)(upperBound.experienceNeeded - lowerBound.experienceNeeded);
                eachstart -= ((int)eachstart);
                float eachEnd = eachstart;
                while (xpAmountToPayout > 0)
                {
                    // A payout that reaches the next threshold finishes the level: the end grows
                    // by the remaining fraction and the payout shrinks by the experience that was
                    // missing. Tracing the example above with a payout of 80: 150 plus 80 reaches
                    // 200, the end becomes 0.5 plus 0.5, which is 1.0, and 30 remains.
                    if (currentLevel.experienceNeeded + xpAmountToPayout >= upperBound.experienceNeeded)
                    {
                        eachEnd += 1.0f - (float)(currentLevel.experienceNeeded - lowerBound.experienceNeeded) / (float)(upperBound.experienceNeeded - lowerBound.experienceNeeded);
                        xpAmountToPayout -= upperBound.experienceNeeded - currentLevel.experienceNeeded;

                        // The current level object is moved onto the threshold before the bounds
                        // are recomputed, so the next lookups find the following level. Once the
                        // normal track is used up, GetCurrentLevel switches to the paragon entry.
                        currentLevel.experienceNeeded = upperBound.experienceNeeded;
                        currentLevel.level = upperBound.level;
                        currentLevel.rewards = upperBound.rewards;

                        currentLevel = GetCurrentLevel(currentlevels);
                        lowerBound = GetLowerBoundLevel(currentlevels);
                        upperBound = GetUpperBoundLevel(currentlevels);

                    }
                    else
                    {
                        // The leftover stays within the level. In the trace the next level spans
                        // 200 to 350, so 30 experience adds 0.2 and the span is (0.5, 1.2).
                        eachEnd += (float)xpAmountToPayout / (float)(upperBound.experienceNeeded - lowerBound.experienceNeeded);

                        currentLevel.experienceNeeded += xpAmountToPayout;
                        xpAmountToPayout = 0;
                    }
                }
                result.Add(new Vector2(eachstart, eachEnd));
            }
        }

        return result;
    }
    /// <summary>
    /// Returns the fraction of the current level completed, in 0..1 for non-negative progress. On
    /// the paragon track it measures paragon experience between the paragon bounds: a span of 1000
    /// and 2350 paragon experience give bounds 2000 and 3000 and a result of 0.35. Otherwise it
    /// measures normal experience between the normal bounds.
    /// </summary>
    public float GetCurrentlevelProgress(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels)
    {
        LevelUpData lowerBound = GetLowerBoundLevel(levels);
        LevelUpData upperBound = GetUpperBoundLevel(levels);
        float current = 0;
        if (upperBound.level == int.MaxValue)
        {
            if (lowerBound.level < upperBound.level)
            {
                // When only the upper bound is a paragon bound, its threshold is raised by the
                // last normal level's experience before the ratio is taken.
                upperBound.experienceNeeded += Levels[Levels.Count - 1].experienceNeeded;
            }
            current = (float)(levels[LocalPlayer.ExperienceType.Paragon].experienceNeeded - lowerBound.experienceNeeded) / (float)(upperBound.experienceNeeded - lowerBound.experienceNeeded);
        }
        else
        {
            current = (float)(levels[LocalPlayer.ExperienceType.Normal].experienceNeeded - lowerBound.experienceNeeded) / (float)(upperBound.experienceNeeded - lowerBound.experienceNeeded);
        }
        // Subtracting the integer part keeps only the fraction, so 1.25 becomes 0.25.
        return current - ((int)current);
    }
    /// <summary>
    /// True once the normal level reaches the last entry's level or the normal experience reaches
    /// its threshold; either test alone is enough. Levels must hold at least one entry or the index
    /// throws.
    /// </summary>
    public bool HasReachedMaxNormalLevels(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels)
    {
        LevelUpData lastLevel = Levels[Levels.Count - 1];
        return levels[LocalPlayer.ExperienceType.Normal].level >= lastLevel.level ||
            (levels[LocalPlayer.ExperienceType.Normal].experienceNeeded >= lastLevel.experienceNeeded);
    }
    /// <summary>
    /// Returns the paragon entry once the normal track is maxed, otherwise the normal entry. The
    /// returned object is the one stored in the dictionary, not a copy.
    /// </summary>
    public LevelUpData GetCurrentLevel(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels)
    {
        if (HasReachedMaxNormalLevels(levels))
        {

            return levels[LocalPlayer.ExperienceType.Paragon];
        }
        else
        {

            return levels[LocalPlayer.ExperienceType.Normal];
        }
    }
    /// <summary>
    /// While the normal track is not maxed, the lower bound is the Levels entry for the current
    /// normal level whose threshold is at or below the player's normal experience. Otherwise, or if
    /// no such entry exists, it is a paragon bound: paragon experience rounded down to a multiple
    /// of the paragon span. With a span of 1000 and 2350 paragon experience it is 2000.
    /// </summary>
    public LevelUpData GetLowerBoundLevel(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels)
    {

        LevelUpData lowerBound = null;
        if (!HasReachedMaxNormalLevels(levels))
            lowerBound = Levels.Find(x => x.level == levels[LocalPlayer.ExperienceType.Normal].level && x.experienceNeeded <= levels[LocalPlayer.ExperienceType.Normal].experienceNeeded);


        if (lowerBound == null)
        {
            lowerBound = new LevelUpData { level = int.MaxValue, rewards = this.Paragons.rewards, experienceNeeded = levels[LocalPlayer.ExperienceType.Paragon].experienceNeeded - (levels[LocalPlayer.ExperienceType.Paragon].experienceNeeded % this.Paragons.experienceNeeded) };
        }
        return lowerBound;
    }
    public LevelUpData GetUpperBoundLevel(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels)
    {
        // The upper bound is the entry one level above the current normal level with a threshold
        // above the current experience. This search runs even when the normal track is maxed. When
        // nothing matches, the paragon bound one span above the lower one is used: 3000 in the
        // example of 2350 experience with a span of 1000.
        LevelUpData levelUp = Levels.Find(x => x.level == levels[LocalPlayer.ExperienceType.Normal].level + 1 && x.experienceNeeded > levels[LocalPlayer.ExperienceType.Normal].experienceNeeded);



        if (levelUp == null)
            levelUp = new LevelUpData { level = int.MaxValue, rewards = this.Paragons.rewards, experienceNeeded = (levels[LocalPlayer.ExperienceType.Paragon].experienceNeeded - (levels[LocalPlayer.ExperienceType.Paragon].experienceNeeded % this.Paragons.experienceNeeded)) + this.Paragons.experienceNeeded };
        return levelUp;
    }

    /// <summary>
    /// Copies the match result into the server report. Remaining health is clamped at 0, so
    /// negative health is reported as 0. The int cast truncates the matchmaking rating, and the
    /// game state is cast numerically, so both enums must keep matching values.
    /// </summary>
    public CoreGamePlayerReport ConvertBack(PlayerResult playerResult)
    {
        return new CoreGamePlayerReport()
        {

            ManaChargesUsed = playerResult.manaChargeUsed,
            Rating = (int)playerResult.matchmakingRating,
            OrbsPlayed = playerResult.orbsUsedCount,
            PowerChargesUsed = playerResult.titanPowerUsed,
            GameState = (GameStateType)playerResult.gameStateType,
            ArtificialIntelligence = playerResult.isAI,
            RemainingHealthPoints = Mathf.Clamp(playerResult.currentHP, 0, int.MaxValue),
            StartingHealthPoints = playerResult.startingHP,
        };
    }



    /// <summary>
    /// Turns each of the player's seven server reward lists into a typed RewardBranch, resolving
    /// ancients, skills, titans and box properties against this GameData.
    /// </summary>
    public Rewards DecorateRewards(PlayerResponse player)
    {
        Rewards rewards = new Rewards();

        Func<IList<RewardContainer>, RewardBranch> Generate = (rewz) =>
        {
            RewardBranch branch = new RewardBranch();
            foreach (RewardContainer container in rewz)
            {


                // A container with a box id adds a box reward ahead of its other rewards. The
                // property is found in two steps: the box settings entry with that id names a
                // property id, which is then looked up in AncientBoxesProperties. If either lookup
                // misses, the item gets no property here.
                if (!string.IsNullOrEmpty(container.MysteryBoxId))
                {
                    AncientBoxRewardItem ancientBoxRewardItem = new AncientBoxRewardItem
                    {
                        AncientBoxId = container.MysteryBoxId
                    };
                    int settingsIndex = AncientBoxesSettings.settings.FindIndex(x => x.ID == container.MysteryBoxId);
                    if (settingsIndex > -1)
                    {
                        AncientBoxProperty property = AncientBoxesProperties.Find(x => x.ID == AncientBoxesSettings.settings[settingsIndex].AncientBoxProperty);
                        if (property != null)
                        {
                            ancientBoxRewardItem.property = property;
                        }
                    }
                    branch.Add(ancientBoxRewardItem);
                }

                foreach (Reward reward in container.Rewards)
                {
                    // Reward types with no case below, such as MysteryBox, add nothing to the
                    // branch; boxes come only from the container id above.
                    switch (reward.RewardType)
                    {
                        // Experience rewards fold the bonus into Amount and keep the two parts
                        // apart under key 0 for base and key 1 for bonus: 40 base and 10 bonus
                        // give Amount 50 and {0: 40, 1: 10}.
                        case RewardType.Experience:
                            branch.Add(new XPRewardItem
                            {
                                type = LocalPlayer.ExperienceType.Normal,
                                Amount = reward.RewardAmount + reward.BonusRewardAmount,
                                bonusXps = new Dictionary<int, int> { { 0, reward.RewardAmount }, { 1, reward.BonusRewardAmount } }
                            });
                            break;
                        case RewardType.AncientUnitToken:
                            // An unknown ancient id falls back to an empty AncientUnit so the
                            // fields below can still be read. The player's current tokens and
                            // upgrade level come from the player's ancient entry for that id, or
                            // are 0 when the reward carries no id.
                            AncientUnit ancientUnit = AncientsUnits.Find(x => x.unitData.ID == reward.AncientUnitId) ?? new AncientUnit();
                            int currentUpgradeLevel = reward.AncientUnitId != null ? player.AncientUnits[reward.AncientUnitId.Value].UpgradeLevel : 0;
                            int oldTokens = reward.AncientUnitId != null ? player.AncientUnits[reward.AncientUnitId.Value].AncientTokens : 0;
                            // The token goal comes from the upgrade entry at the current upgrade
                            // level, clamped to the last entry, so level 5 with three upgrades
                            // reads index 2. An ancient with no upgrades gets 1.
                            int tokenMax = ancientUnit.metaData.upgrades.Count > 0 ? ancientUnit.metaData.upgrades[Mathf.Clamp(currentUpgradeLevel, 0, ancientUnit.metaData.upgrades.Count - 1)].AncientTokens : 1;
                            // OldTokens subtracts this reward from the player's current count, so
                            // 12 held and a reward of 5 give 7.
                            branch.Add(new AncientTokenRewardItem
                            {
                                Amount = reward.RewardAmount,
                                AncientId = reward.AncientUnitId ?? -1,
                                ancientUnit = ancientUnit,
                                MaxTokens = tokenMax,
                                OldTokens = oldTokens - reward.RewardAmount
                            });
                            break;
                        case RewardType.ParagonExperience:
                            branch.Add(new XPRewardItem
                            {
                                type = LocalPlayer.ExperienceType.Paragon,
                                Amount = reward.RewardAmount + reward.BonusRewardAmount,
                                bonusXps = new Dictionary<int, int> { { 0, reward.RewardAmount }, { 1, reward.BonusRewardAmount } }
                            });
                            break;
                        case RewardType.Gold:
                            branch.Add(new CurrencyRewardItem
                            {
                                Amount = reward.RewardAmount,
                                type = GameCurrencyConstants.Gold
                            });
                            break;
                        // Battle points keep the bonus in a separate field instead of adding it to
                        // Amount as experience does.
                        case RewardType.BattlePoint:
                            branch.Add(new BattlePointRewardItem
                            {
                                Amount = reward.RewardAmount,
                                Bonus = reward.BonusRewardAmount
                            });
                            break;
                        case RewardType.RatingPoints:
                            branch.Add(new MMRRewardItem
                            {
                                Amount = reward.RewardAmount
                            });
                            break;
                        case RewardType.ManaCharge:
                            branch.Add(new ConsumableRewardItem
                            {
                                Amount = reward.RewardAmount,
                                type = ConsumableConstants.ManaCharge
                            });
                            break;
                        case RewardType.PowerCharge:
                            branch.Add(new ConsumableRewardItem
                            {
                                Amount = reward.RewardAmount,
                                type = ConsumableConstants.PowerCharge
                            });
                            break;
                        case RewardType.Token:
                            branch.Add(new CurrencyRewardItem
                            {
                                Amount = reward.RewardAmount,
                                type = GameCurrencyConstants.Token
                            });
                            break;
                        // Upgrade rewards carry the selected titan's data, found by id in Titans.
                        case RewardType.ManaUpgradeUnlock:
                            branch.Add(new UpgradeRewardItem
                            {
                                type = UpgradeablesConstants.Mana,
                                Amount = reward.RewardAmount,
                                titanData = Titans.Find(x => x.titanData.ID == player.TitanSelected).titanData
                            });
                            break;
                        case RewardType.HitPointUpgradeUnlock:
                            branch.Add(new UpgradeRewardItem
                            {
                                type = UpgradeablesConstants.HitPoints,
                                Amount = reward.RewardAmount,
                                titanData = Titans.Find(x => x.titanData.ID == player.TitanSelected).titanData
                            });
                            break;
                        // The skill reward shows the group at SkillsUnlocked minus one, clamped
                        // into range: with 0 skills unlocked it reads group 0, and past the end it
                        // reads the last group. The points are copied into a new list.
                        case RewardType.SkillUnlock:
                            branch.Add(new SkillRewardItem
                            {
                                Amount = reward.RewardAmount,
                                items = this.Skills[Mathf.Clamp(player.SkillsUnlocked - 1, 0, this.Skills.Count - 1)].skillPoints.ToList()
                            });
                            break;
                        case RewardType.TournamentRank:
                            branch.Add(new TournamentRewardItem
                            {
                                Amount = reward.RewardAmount,
                            });
                            break;
                        case RewardType.BattlePointBooster:
                            branch.Add(new ConsumableRewardItem
                            {
                                Amount = reward.RewardAmount,
                                type = ConsumableConstants.BattlePointBoost
                            });
                            break;
                        case RewardType.ExperienceBooster:
                            branch.Add(new ConsumableRewardItem
                            {
                                Amount = reward.RewardAmount,
                                type = ConsumableConstants.ExperienceBoost
                            });
                            break;
                        case RewardType.ManaChargeCapacityUpgradeUnlock:
                            branch.Add(new UpgradeRewardItem
                            {
                                type = UpgradeablesConstants.ManaChargeCapacity,
                                Amount = reward.RewardAmount,
                                titanData = Titans.Find(x => x.titanData.ID == player.TitanSelected).titanData
                            });
                            break;
                        case RewardType.TitanPowerCapacityUpgradeUnlock:
                            branch.Add(new UpgradeRewardItem
                            {
                                type = UpgradeablesConstants.PowerChargeCapacity,
                                Amount = reward.RewardAmount,
                                titanData = Titans.Find(x => x.titanData.ID == player.TitanSelected).titanData
                            });
                            break;
                    }

                }
            }
            return branch;
        };

        // Each list is converted on its own by the same routine, and every list type receives a
        // new branch.
        rewards[Rewards.RewardsListType.Battle] = Generate(player.Rewards.CoreGame);
        rewards[Rewards.RewardsListType.LevelUp] = Generate(player.Rewards.LevelUp);
        rewards[Rewards.RewardsListType.VideoAd] = Generate(player.Rewards.VideoAd);
        rewards[Rewards.RewardsListType.Store] = Generate(player.Rewards.Store);
        rewards[Rewards.RewardsListType.OneTimeClaimables] = Generate(player.Rewards.OneTimeClaimable);
        rewards[Rewards.RewardsListType.TournamentRewards] = Generate(player.Rewards.Tournament);
        rewards[Rewards.RewardsListType.DailyChallengeRewards] = Generate(player.Rewards.DailyChallenge);
        return rewards;
    }

    /// <summary>
    /// Builds titan selections from the server's titans. Deselected ids become sets, the skill tree
    /// becomes a list with one slot per unlocked skill increment, and skins are resolved and
    /// sorted. Entries are keyed by the shared TitanData from Titans, so two server entries of the
    /// same titan type would make Add throw.
    /// </summary>
    public Dictionary<TitanData, TitanSelection> Convert(int skillIncrements, Dictionary<int, Seltalio.Titan.Service.DTO.Common.Titan> titans)
    {
        Dictionary<TitanData, TitanSelection> result = new Dictionary<TitanData, TitanSelection>(titans.Count);
        foreach (KeyValuePair<int, Seltalio.Titan.Service.DTO.Common.Titan> pair in titans)
        {
            HashSet<int> DeselectedUnits = new HashSet<int>();
            foreach (int unitid in pair.Value.DeselectedUnits)
            {
                DeselectedUnits.Add(unitid);
            }

            HashSet<int> DeselectedSpells = new HashSet<int>();
            foreach (int spellid in pair.Value.DeselectedSpells)
            {
                DeselectedSpells.Add(spellid);
            }

            // Each slot holds the stored tree value minus one, or -1 where the tree has no entry.
            // With 3 increments and a tree of {0: 2, 2: 1}, the list is [1, -1, 0].
            List<int> Skills = new List<int>(skillIncrements);
            for (int i = 0; i < skillIncrements; i++)
            {
                if (pair.Value.SkillTree.ContainsKey(i))
                    Skills.Add((int)pair.Value.SkillTree[i] - 1);
                else
                    Skills.Add(-1);
            }

            List<TitanSelection.TitanSkinInfo> mySkins = new List<TitanSelection.TitanSkinInfo>(pair.Value.Skins.Count);
            TitanSelection.TitanSkinInfo SelectedSkin = new TitanSelection.TitanSkinInfo();
            foreach (KeyValuePair<int, Skin> skin in pair.Value.Skins)
            {
                int titanSkinIndex = skin.Key % 100; //% of skins
                // The index selects from the titan's skins list, so key 1203 reads index 3.
                TitanSelection.TitanSkinInfo info = new TitanSelection.TitanSkinInfo
                {
                    skin = Titans.Find(x => x.titanData.ID == pair.Value.TitanType).skins[titanSkinIndex] ?? new TitanSkinData(),
                    IslandMasteryUnlocked = skin.Value.IslandMasteryUnlocked,
                    Progress = skin.Value.Progress,
                    UnlockPrice = new Dictionary<GameCurrencyConstants, int> { { GameCurrencyConstants.Token, skin.Value.TokensToUnlockMastery } }
                };
                mySkins.Add(info);

                // The selected skin is the one whose server key matches. If none matches, a
                // default TitanSkinInfo is kept.
                if (pair.Value.SelectedSkin == skin.Key)
                {
                    SelectedSkin = info;
                }
            }
            // Sorting happens after the selected skin is picked; SelectedSkinInfo still refers to
            // the same object, which now sits in selector order.
            mySkins.Sort((info, skinInfo) => info.skin.selectorSortIndex.CompareTo(skinInfo.skin.selectorSortIndex));

            result.Add(
                this.Titans.Find(x => x.titanData.ID == pair.Value.TitanType).titanData,
                new TitanSelection
                {
                    Titan = this.Titans.Find(x => x.titanData.ID == pair.Value.TitanType),
                    DeselectedSpells = DeselectedSpells,
                    DeselectedUnits = DeselectedUnits,
                    SkillSelections = Skills,
                    OwnedSkins =  mySkins,
                    SelectedSkinInfo = SelectedSkin
                });
        }
        return result;
    }
    /// <summary>
    /// Builds the configuration instance from static game data. It puts together titans, ancients
    /// and the unit list, attaches skill point groups to skill rewards, prepares the profanity list
    /// and reads A/B percentages from online settings. A null input gives a default GameData. Skill
    /// reward objects, the profanity list and the level lists are edited in place or passed on as
    /// they are, so staticGameData is changed by this call.
    /// </summary>
    public static GameData Convert(StaticGameData staticGameData)
    {
        if (staticGameData != null)
        {
            int DESELECT_UNIT_LIMIT = staticGameData.metaGameSettings.generalData.DeselectUnitLimit;
            int DESELECT_SPELL_LIMIT = staticGameData.metaGameSettings.generalData.DeselectSpellLimit;

            TimeSpan NotificationTimeLowerBoundtoSet = staticGameData.metaGameSettings.generalData.NotificationTimeLowerBound;
            TimeSpan NotificationTimeUpperBoundtoSet = staticGameData.metaGameSettings.generalData.NotificationTimeUpperBound;


            TimeSpan DailyChallengeReminderUTCTimetoSet = staticGameData.metaGameSettings.generalData.DailyChallengeReminderUTCTime;
            TimeSpan TimeUntilTournamentFinishedReminderToSet = staticGameData.metaGameSettings.generalData.TimeUntilTournamentFinishedReminder;

            // The tutorial counts as complete after one step per tutorial match, so this limit is
            // the match count.
            int WinsNeededToCompleteTutorial = staticGameData.tutorialMatches.Length;
            List<Titan> titans = new List<Titan>();
            foreach (TitanData titan in staticGameData.titans)
            {
                // Titans flagged as dev titans are left out of the result.
                if (!titan.isDevTitan)
                {
                    Titan titanCombination = new Titan();

                    List<UnitData> units = new List<UnitData>(titan.units.Length);
                    foreach (UnitReference unit in titan.units)
                    {
                        // Each unit reference resolves to the first non-spawn unit with the same
                        // id. A reference with no match is dropped, so a titan can end up with
                        // fewer units than references. Spells below resolve the same way, without
                        // the spawn test.
                        foreach (UnitData unitData in staticGameData.units)
                        {
                            if (unitData.ID == unit.orbID && !unitData.isSpawn)
                            {
                                units.Add(unitData);
                                break;
                            }
                        }
                    }
                    titanCombination.units = units;

                    List<SpellData> spells = new List<SpellData>(titan.spells.Length);
                    foreach (SpellReference spell in titan.spells)
                    {
                        foreach (SpellData spellData in staticGameData.spells)
                        {
                            if (spellData.ID == spell.orbID)
                            {
                                spells.Add(spellData);
                                break;
                            }
                        }
                    }
                    titanCombination.spells = spells;


                    //Start Sort to Tutorial Order
                    SortUnitsBasedOnTutorial(titanCombination.units, staticGameData.tutorialMatches);
                    SortSpellsBasedOnTutorial(titanCombination.spells, staticGameData.tutorialMatches);

                    titanCombination.skins = titan.skins.ToList();
                    titanCombination.titanData = titan;
                    titans.Add(titanCombination);
                }
            }

            List<SkillPointGroupData> SkillPointGroups = staticGameData.skillPointGroups.ToList();
            // One running index hands out skill point groups in order across all skill rewards.
            // Paragon rewards are visited once before level-ups without setting Amount. The index is
            // then reset for level-ups, and paragons are visited again after, continuing from
            // there. A paragon skill reward thus gets a later group on the second pass.
            int skillPointIndex = 0;
            foreach (RewardItem rewardItem2 in staticGameData.metaGameSettings.LevelsContent.paragons.rewards)
            {
                RewardItem item = rewardItem2;
                //Convert Skill Count to SkillPointGroupData
                if (item is SkillRewardItem && skillPointIndex < SkillPointGroups.Count)
                {
                    SkillRewardItem skillReward = (SkillRewardItem)item;
                    skillReward.items = SkillPointGroups[skillPointIndex].skillPoints.ToList();

                    skillPointIndex++;
                }
            }

            List<AncientUnit> Ancients = new List<AncientUnit>();

            foreach (UnitData unit in staticGameData.units)
            {
                // Ancients are units flagged ancient that are neither dev nor spawn units. An
                // ancient with no configured properties gets a default AncientProperty.
                if (unit.ancient && !unit.devUnit && !unit.isSpawn)
                {
                    AncientProperties.AncientProperty properties = staticGameData.metaGameSettings.ancientProperties.ancientProperties.ContainsKey(unit.ID) ? staticGameData.metaGameSettings.ancientProperties.ancientProperties[unit.ID] : new AncientProperties.AncientProperty();
                    Ancients.Add(new AncientUnit
                    {
                        unitData = unit,
                        metaData = properties
                    });
                }
            }


            List<UnitData> allUnits = staticGameData.units.ToList();


            //Handle LevelContent
            skillPointIndex = 0;
            // Each level-up skill reward gets the next group and an Amount equal to the running
            // count. Three skill rewards get groups 0, 1 and 2 and Amounts 1, 2 and 3; a paragon
            // skill reward in the loop below then gets group 3 and Amount 4. Once the groups run
            // out, any remaining skill rewards keep their earlier items and Amount.
            foreach (LevelUpData levelUp in staticGameData.metaGameSettings.LevelsContent.levelUps)
            {
                //Convert Skill Count to SkillPointGroupData
                foreach (RewardItem rewardItem in levelUp.rewards)
                {
                    if (rewardItem is SkillRewardItem && skillPointIndex < SkillPointGroups.Count)
                    {
                        SkillRewardItem skillReward = (SkillRewardItem)rewardItem;
                        skillReward.items = SkillPointGroups[skillPointIndex].skillPoints.ToList();

                        skillPointIndex++;
                        skillReward.Amount = skillPointIndex;
                    }
                }
            }
            //Convert Skill Count to SkillPointGroupData
            foreach (RewardItem item in staticGameData.metaGameSettings.LevelsContent.paragons.rewards)
            {
                //Convert Skill Count to SkillPointGroupData
                if (item is SkillRewardItem && skillPointIndex < SkillPointGroups.Count)
                {
                    SkillRewardItem skillReward = (SkillRewardItem)item;
                    skillReward.items = SkillPointGroups[skillPointIndex].skillPoints.ToList();

                    skillPointIndex++;
                    skillReward.Amount = skillPointIndex;
                }
            }

            // The profanity list is rebuilt with the maximum rename length, the y component,
            // before it is stored on the new instance.
            staticGameData.metaGameSettings.ProfanityList.List = ProfanityList.GetOptimizedList(staticGameData.metaGameSettings.ProfanityList.List, (int)staticGameData.metaGameSettings.generalData.MinMaxRenameCharacters.y);


            // The test keys are fixed here. Their percentages are copied from the online settings
            // singleton at conversion time, so later changes there do not reach this instance.
            var abPercentages = new Dictionary<string, Int32>() {
                { "ab_skip_tutorial", OnlineSettingsValues.instance.onlineSettings.data.abSkipTutorial },
                { "ab_purchase_removes_ads", OnlineSettingsValues.instance.onlineSettings.data.abPurchaseRemovesAds},
                { "ab_display_shopicon", OnlineSettingsValues.instance.onlineSettings.data.abDisplayShopIcons},
                { "ab_break_losing_streak", OnlineSettingsValues.instance.onlineSettings.data.abBreakLosingStreak },
            };

            // The object initializer runs after the constructor, so every dictionary set here
            // replaces the constructor's default entries with the static data's dictionaries.
            return new GameData()
            {
                DESELECTED_UNIT_LIMIT = DESELECT_UNIT_LIMIT,
                DESELECTED_SPELL_LIMIT = DESELECT_SPELL_LIMIT,
                WinsNeededToCompleteTutorial = WinsNeededToCompleteTutorial,
                AncientsUnits = Ancients,
                Levels = staticGameData.metaGameSettings.LevelsContent.levelUps,
                Titans = titans,
                Skills = SkillPointGroups,
                DailyChallengeReward = staticGameData.metaGameSettings.dailyChallengeReward,

                NotificationTimeLowerBound = NotificationTimeLowerBoundtoSet,
                NotificationTimeUpperBound = NotificationTimeUpperBoundtoSet,
                DailyChallengeReminderUTCTime = DailyChallengeReminderUTCTimetoSet,
                TimeUntilTournamentFinishedReminder = TimeUntilTournamentFinishedReminderToSet,
                TournamentRefreshTime = staticGameData.metaGameSettings.generalData.TournamentRefreshTime,
                AllUnits = allUnits,
                Paragons = staticGameData.metaGameSettings.LevelsContent.paragons,
                ConsumableBundles = staticGameData.metaGameSettings.ConsumableBundles,
                VideoBundles = staticGameData.metaGameSettings.VideoConsumableBundles,
                GameCurrencyEnumProperties = staticGameData.metaGameSettings.GameCurrencyProperties,
                ConsumablesEnumProperties = staticGameData.metaGameSettings.ConsumableProperties,
                UpgradablesEnumProperties = staticGameData.metaGameSettings.UpgradeablesProperties,
                TournamentRanks = staticGameData.metaGameSettings.TournamentRanks,
                GameTips = staticGameData.metaGameSettings.GameTips,
                CelebrationProperties = staticGameData.metaGameSettings.CelebrationProperties,
                MinMaxRenameCharacters = staticGameData.metaGameSettings.generalData.MinMaxRenameCharacters,
                Profanity = staticGameData.metaGameSettings.ProfanityList,
                PostMatches = staticGameData.metaGameSettings.PostTutorials,
                AncientBoxesProperties = staticGameData.metaGameSettings.AncientBoxProperties,
                AncientBundles = staticGameData.metaGameSettings.AncientBoxBundles,
                AncientBoxesSettings = staticGameData.metaGameSettings.AncientBoxesSettings,
                DestructibleStatTypeEnumProperties = staticGameData.metaGameSettings.DestructibleStatTypeEnumProperties,
                FrontScreenVideoBundle = staticGameData.metaGameSettings.MainScreenVideoBundle,
                abPercentages = abPercentages
            };
        }
        // Without static data every list is empty and each property dictionary holds only the
        // constructor's default entries.
        return new GameData();
    }


    /// <summary>
    /// Orders units by the tutorial match where they first appear, with their position in that
    /// match added as a fraction. Match 0 with three units assigns 0, 0.25 and 0.5 in steps of
    /// 1/(3+1); match 1 with two units assigns 1 and about 1.333. A unit seen earlier keeps its
    /// first key, though the step still advances.
    /// </summary>
    static void SortUnitsBasedOnTutorial(List<UnitData> units, TutorialMatchData[] tutorialMatchdata)
    {

        Dictionary<int, float> UnitstutorialSort = new Dictionary<int, float>();
        for (int i = 0; i < tutorialMatchdata.Length; i++)
        {
            float eacount = 0f;
            foreach (UnitReference playerunits in tutorialMatchdata[i].rules.playerUnits)
            {
                if (!UnitstutorialSort.ContainsKey(playerunits.orbID))
                {
                    UnitstutorialSort.Add(playerunits.orbID, (float)i + eacount);
                }
                eacount += 1.0f / ((float)(tutorialMatchdata[i].rules.playerUnits.Length + 1));
            }
        }
        // Units never shown in a tutorial compare as equal when they are on the left, and sort
        // after a tutorial unit when they are on the right.
        units.Sort((data, unitData) =>
        {
            if (!UnitstutorialSort.ContainsKey(data.ID))
            {
                return 0;
            }
            else if (!UnitstutorialSort.ContainsKey(unitData.ID))
            {
                return -1;
            }
            return UnitstutorialSort[data.ID].CompareTo(UnitstutorialSort[unitData.ID]);
        });
    }
    /// <summary>
    /// Orders spells by the index of the first tutorial match that gives them to the player. Spells
    /// introduced in the same match share a key and compare as equal. Spells absent from every
    /// tutorial are compared as in the unit sort.
    /// </summary>
    static void SortSpellsBasedOnTutorial(List<SpellData> spells, TutorialMatchData[] tutorialMatchdata)
    {
        Dictionary<int, float> SpellstutorialSort = new Dictionary<int, float>();
        for (int i = 0; i < tutorialMatchdata.Length; i++)
        {
            float eacount = 0f;
            foreach (SpellReference spellUnits in tutorialMatchdata[i].rules.playerSpells)
            {
                if (!SpellstutorialSort.ContainsKey(spellUnits.orbID))
                {
                    SpellstutorialSort.Add(spellUnits.orbID, i);
                }

                eacount += 1.0f / ((float)(tutorialMatchdata[i].rules.playerUnits.Length + 1));
            };
        }
        spells.Sort((data, spellData) =>
        {
            if (!SpellstutorialSort.ContainsKey(data.ID))
            {
                return 0;
            }
            else if (!SpellstutorialSort.ContainsKey(spellData.ID))
            {
                return -1;
            }
            return SpellstutorialSort[data.ID].CompareTo(SpellstutorialSort[spellData.ID]);
        });
    }
    #endregion
}
