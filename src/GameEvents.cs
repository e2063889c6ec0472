/*
 * Builds analytics events as string-to-string dictionaries and sends them to the backend
 * Statistics service. Purchases, spends and video rewards are also sent to Flurry. Every backend
 * payload starts as a copy of GetDefaultHeaders and then adds fields for its event. Each send
 * happens only when the server state is LIVE or STAGING and the game is not running in the Unity
 * editor; otherwise the dictionary is built and then dropped. Flurry keys are prefixed with a
 * product ID or name, so each product gets its own set of keys.
 */
using Seltalio.ChartBoost;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


public static class GameEvents
{
    /// <summary>
    /// Reward categories that LogIncomeEvent scans, in this order. Categories not listed here are
    /// never logged as income.
    /// </summary>
    static List<Rewards.RewardsListType> _rewardListTypes = new List<Rewards.RewardsListType>() 
    { 
        Rewards.RewardsListType.Battle
        , Rewards.RewardsListType.DailyChallengeRewards
        , Rewards.RewardsListType.LevelUp
        , Rewards.RewardsListType.OneTimeClaimables
        , Rewards.RewardsListType.TournamentRewards
        , Rewards.RewardsListType.Store
        , Rewards.RewardsListType.VideoAd
    };

    /// <summary>
    /// Consumable types that count as income. Other consumable rewards are skipped even when their
    /// amount is positive.
    /// </summary>
    static HashSet<ConsumableConstants> _consumableConstants = new HashSet<ConsumableConstants>()
    {
        ConsumableConstants.BattlePointBoost
        , ConsumableConstants.ExperienceBoost
        , ConsumableConstants.ManaCharge 
        , ConsumableConstants.PowerCharge 
    };

    /// <summary>
    /// Returns a new dictionary on each call, so callers can add keys without touching other
    /// events. It needs SaveGame.instance, GameManager.instance and its player profile to be ready
    /// already.
    /// </summary>
    public static Dictionary<string,string> GetDefaultHeaders()
    {   
        var headers = new Dictionary<string, string>()
        {
            { "InstallDate", SaveGame.instance.LocalSettings.installDateTime.ToString()},
            { "FacebookConnected",  Seltalio.Common.Facebook.FacebookPlugin.isLoggedIn.ToString() },
		    { "Platform",  UnityEngine.SystemInfo.operatingSystem },
		    { "Device",  UnityEngine.SystemInfo.deviceModel },
		    { "Country",  Seltalio.Plugins.DeviceUtility.DeviceUtility.GetLocale() },
		    { "GameVersion",  Seltalio.Plugins.DeviceUtility.DeviceUtility.GetBundleVersion() },
		    { "PlayerID",  GameManager.instance.PlayerProfile.Model.PlayerId },
            { "Server", Globals.serverState.ToString() },
            { "Localization", Strings.Language.prefix }
        };

        // A/B test entries are added with Add. An A/B key equal to a fixed key such as "Platform"
        // throws ArgumentException. Callers also add their own keys through collection
        // initializers, which use Add, so a clash with those keys throws in the caller as well.
        foreach (var ab in GameManager.instance.PlayerProfile.Model.abTests)
        {
            headers.Add(ab.Key, ab.Value.ToString());
        }

        
                
        return headers;
    }

    public static void LogError(DownloadResult result, Seltalio.Common.HTTP.IRequest request)
    {
        // The copy constructor copies the default headers first. The initializer entries are then
        // added on top, for example a URL of "POST " followed by the request URI.
        var headers = new Dictionary<string, string>(GetDefaultHeaders())
        {
            {"DownloadResult", result.ToString()},
            {"ErrorCode", result.ErrorCode.ToString()},
            {"URL", request.method + " " + request.uri}
        };

        if (request.bytes != null)
        {
            // The whole request body is decoded as UTF-8 text and logged as it is.
            headers.Add("MessageBody",  Encoding.UTF8.GetString(request.bytes, 0 , request.bytes.Length));
        }
        
        if (request.response != null)
        {
            // HTTPStatus is present only when a response object exists. A request that failed
            // before any response carries only the DownloadResult and ErrorCode fields.
            headers.Add("HTTPStatus", request.response.status.ToString() );
        }

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("Error", headers);
            }
        }    
    }

    public static void LogSessionEvent(bool startSession)
    {
        var playerManager = GameManager.instance.PlayerProfile;

        Dictionary<string, List<int>> outfitsOwned = new Dictionary<string,List<int>>();

        // Maps each owned titan's reference name to the skin IDs it owns, serialized later as JSON
        // such as {"name":[1,3]}. Two titans with the same reference name would make Add throw.
        foreach (var titanData in playerManager.Model.OwnedTitans)
        {
            outfitsOwned.Add(titanData.Key.referenceName, new List<int>());

            foreach (var skins in titanData.Value.OwnedSkins)
            {
                outfitsOwned[titanData.Key.referenceName].Add(skins.skin.skinID);
            }
        }

        // Currency and consumable counts are read when the event is logged, so they show the
        // player's state at that moment.
        var headers = new Dictionary<string, string>(GetDefaultHeaders())
        {
            {"Time", SaveGame.instance.LocalSettings.sessionStart.ToString()},
            {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
            {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
            {"XPBoosters", playerManager.Model.Consumables[ConsumableConstants.ExperienceBoost].ToString()},
            {"BPBoosters", playerManager.Model.Consumables[ConsumableConstants.BattlePointBoost].ToString()},
            {"PowerCharges", playerManager.Model.Consumables[ConsumableConstants.PowerCharge].ToString()},
            {"ManaCharges", playerManager.Model.Consumables[ConsumableConstants.ManaCharge].ToString()},
            {"OutfitsOwned", Newtonsoft.Json.JsonConvert.SerializeObject(outfitsOwned)}
        };

        if (startSession)
        {
            if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
            {
                if (!UnityEngine.Application.isEditor)
                {
                    Seltalio.Common.Backend.Statistics.LogEvent("SessionEventStart", headers);
                }
            }
        }
        else
        {
            // Only the end event carries the session length, given as fractional seconds from
            // sessionStart, for example "90.5".
            headers.Add("LenghtOfSession", (DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds.ToString());

            if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
            {
                if (!UnityEngine.Application.isEditor)
                {
                    Seltalio.Common.Backend.Statistics.LogEvent("SessionEventEnd", headers);
                }
            }
        } 
    }

    public static void LogInAppPurchaseEvent(ShopProducts.IShopProduct product)
    {
        var playerManager = GameManager.instance.PlayerProfile;

        // The current level is looked up once and reused by both the backend payload and the
        // Flurry payload.
        var currentLevel = GameManager.instance.GameData.GetCurrentLevel(playerManager.Model.levels);

        Dictionary<string, List<int>> outfitsOwned = new Dictionary<string, List<int>>();

        foreach (var titanData in playerManager.Model.OwnedTitans)
        {
            outfitsOwned.Add(titanData.Key.referenceName, new List<int>());

            foreach (var skins in titanData.Value.OwnedSkins)
            {
                outfitsOwned[titanData.Key.referenceName].Add(skins.skin.skinID);
            }
        }

        // TimeSinceSessionStart is cut to whole seconds by the int cast, so 90.7 seconds is sent
        // as "90". PlayerLevel adds 1 to the stored level, so level 4 is sent as "5", but
        // int.MaxValue is left as it is to avoid overflow. RankInWeeklyLeague sends Tier + 1, or
        // "Not in League" when there is no rank.
        var headers = new Dictionary<string, string>(GetDefaultHeaders())
        {
            {"Cost", product.Info.localizedPrice},
		    {"Descriptive", product.Description},
            {"TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString()},
		    {"PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString()},
		    {"CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString()},
		    {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
		    {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
		    {"TotalBattlePoints", playerManager.Model.BattlePoints.ToString()},
		    {"RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"},
            {"OutfitsOwned", Newtonsoft.Json.JsonConvert.SerializeObject(outfitsOwned)}
        };

        // Only currency packs and titan packs add TypeOfIncome and Amount. Other product types
        // send just the shared fields.
        if (product is ShopProducts.CurrencyPack)
        {
            var tmp = (ShopProducts.CurrencyPack)product;

            // Currencies are checked in GameCurrencyTypes order, and the break reports only the
            // first one the pack grants. A pack that grants both gold and runes is therefore
            // logged under whichever currency comes first.
            foreach (var c in LocalPlayer.GameCurrencyTypes)
            {
                if (tmp.currencyRewards.ContainsKey(c))
                {
                    headers.Add("TypeOfIncome", c.ToString());
                    headers.Add("Amount", tmp.currencyRewards[c].Amount.ToString());
                    break;
                }
            }
        }
        else if (product is ShopProducts.TitanPack)
        {
            var tmp = (ShopProducts.TitanPack)product;
            
            headers.Add("TypeOfIncome", "TitanPurchase");
            // For titan packs, Amount holds the titan's reference name instead of a number.
            headers.Add("Amount", tmp.TitanData.referenceName);
        }

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("InAppPurchaseEvent", headers);
            }
        }

        //Flurry event
        var flurryHeaders = new Dictionary<string, string>()
        {
            { product.ProductId + " FacebookConnected",  Seltalio.Common.Facebook.FacebookPlugin.isLoggedIn.ToString() }
		    , { product.ProductId + " TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString() }
		    , { product.ProductId + " PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString() }
		    , { product.ProductId + " CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString() }
		    , { product.ProductId + " Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString() }
		    , { product.ProductId + " Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString() }
		    , { product.ProductId + " TotalBattlePoints", playerManager.Model.BattlePoints.ToString() }
		    , { product.ProductId + " RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"}
            , { product.ProductId + " OutfitsOwned", Newtonsoft.Json.JsonConvert.SerializeObject(outfitsOwned) }
        };

        // The Flurry payload repeats most backend fields under keys prefixed with the product ID.
        // For example, an ID "p1" gives "p1 Gold". It has no Cost, Descriptive or default-header
        // fields.
        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.FlurryAnalytics.FlurryAnalytics.LogEventWithParams("InAppPurchaseEvent", flurryHeaders);
            }
        } 
    }

    public static void ABSkipTutorial(int match)
    {
        // Keeps the key spelling "skipedAtMatch" exactly as written, since it is the field name
        // sent to the backend.
        var headers = new Dictionary<string, string>(GetDefaultHeaders())
        {
            {"skipedAtMatch", match.ToString()}
        };

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("AB_SkipTutorial", headers);
            }
        }
    }

    /// <summary>
    /// All five string arguments are passed through unchanged. The caller is responsible for
    /// formatting amount and cost.
    /// </summary>
    public static void LogSpentEvent(string productName, string description, string currencyType,string amount, string cost)
    {
        var playerManager = GameManager.instance.PlayerProfile;

        var currentLevel = GameManager.instance.GameData.GetCurrentLevel(playerManager.Model.levels);

        var headers = new Dictionary<string, string>(GetDefaultHeaders())
        {
		    {"Sink", productName},
		    {"Descriptive", description},
		    {"Currency", currencyType},
		    {"Amount", amount},
		    {"Cost", cost},
		    {"TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString()},
		    {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
		    {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
		    {"PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString()},
		    {"CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString()},
		    {"TotalBattlePoints", playerManager.Model.BattlePoints.ToString()},
		    {"RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"}
        };

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("SpentEvent", headers);
            }
        }

        //Flurry event
        var eventNamePrefix = productName + " " + description;
        // Flurry keys use productName + " " + description as a prefix. For example, "Shop" and
        // "Refill" give "Shop Refill Cost". Cost is the only argument value repeated here.
        var flurryHeaders = new Dictionary<string, string>()
        {
            { eventNamePrefix + " Cost",  cost },
		    { eventNamePrefix + " Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString() },
		    { eventNamePrefix + " Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString() },
		    { eventNamePrefix + " PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString() },
		    { eventNamePrefix + " CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString() },
		    { eventNamePrefix + " TotalBattlePoints", playerManager.Model.BattlePoints.ToString() },
		    { eventNamePrefix + " RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League" },
            { eventNamePrefix + " FacebookConnected",  Seltalio.Common.Facebook.FacebookPlugin.isLoggedIn.ToString() }
        };

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.FlurryAnalytics.FlurryAnalytics.LogEventWithParams("SpentEvent", flurryHeaders);
            }
        } 
    }

    public static void LogWatchVideoForRewardEvent(string productName, string description, string amount)
    {
        var playerManager = GameManager.instance.PlayerProfile;

        var currentLevel = GameManager.instance.GameData.GetCurrentLevel(playerManager.Model.levels);

        // Same shape as the spend event but without Currency and Cost fields.
        var headers = new Dictionary<string, string>(GetDefaultHeaders())
        {
		    {"Sink", productName},
		    {"Descriptive", description},
		    {"Amount", amount},
		    {"TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString()},
		    {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
		    {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
		    {"PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString()},
		    {"CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString()},
		    {"TotalBattlePoints", playerManager.Model.BattlePoints.ToString()},
		    {"RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"}
        };

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("VideoForReward", headers);
            }
        }

        //Flurry Event
        var eventNamePrefix = productName + " " + description;
        // Uses the same prefix scheme as LogSpentEvent, and has no Cost entry.
        var flurryHeaders = new Dictionary<string, string>()
        {
            { eventNamePrefix + " Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString() }
            , { eventNamePrefix + " Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString() }
            , { eventNamePrefix + " PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString() }
            , { eventNamePrefix + " CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString() }
            , { eventNamePrefix + " TotalBattlePoints", playerManager.Model.BattlePoints.ToString() }
            , { eventNamePrefix + " RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League" }
            , { eventNamePrefix + " FacebookConnected",  Seltalio.Common.Facebook.FacebookPlugin.isLoggedIn.ToString() }
        };

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.FlurryAnalytics.FlurryAnalytics.LogEventWithParams("VideoForReward", flurryHeaders);
            }
        } 
    }

    /// <summary>
    /// Sends one IncomeEvent per qualifying reward item rather than one per Rewards object. So a
    /// battle that grants gold and a box sends two events. Each listed category is read through the
    /// Rewards indexer.
    /// </summary>
    public static void LogIncomeEvent(Rewards rewards)
    {
        var playerManager = GameManager.instance.PlayerProfile;

        var currentLevel = GameManager.instance.GameData.GetCurrentLevel(playerManager.Model.levels);

        foreach (var rewardType in _rewardListTypes)
        {
            var rewardList = rewards[rewardType].RewardList;

            foreach (var reward in rewardList)
            {
                if (reward is CurrencyRewardItem)
                {
                    var currencyReward = (CurrencyRewardItem)reward;

                    // Currency items with zero or negative Amount are skipped.
                    if (currencyReward.Amount > 0)
                    {
                        // Default headers are rebuilt for each item, so every event gets its own
                        // dictionary.
                        var currencyHeaders = new Dictionary<string, string>(GetDefaultHeaders())
                        {
		                    {"Source", rewardType.ToString()},
		                    {"Currency", currencyReward.type.ToString()},
		                    {"Amount", currencyReward.Amount.ToString()},
		                    {"TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString()},
		                    {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
		                    {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
		                    {"PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString()},
		                    {"CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString()},
		                    {"TotalBattlePoints", playerManager.Model.BattlePoints.ToString()},
		                    {"RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"}
                       };

                        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
                        {
                            if (!UnityEngine.Application.isEditor)
                            {
                                Seltalio.Common.Backend.Statistics.LogEvent("IncomeEvent", currencyHeaders);
                            }
                        }
                    }
                }
                else if (reward is ConsumableRewardItem)
                {
                    var consumableReward = (ConsumableRewardItem)reward;

                    // Both checks must pass: the type must be in _consumableConstants and the
                    // amount must be above zero.
                    if (_consumableConstants.Contains(consumableReward.type) && consumableReward.Amount > 0)
                    {
                        var headers = new Dictionary<string, string>(GetDefaultHeaders())
                        {
		                    {"Source", rewardType.ToString()},
		                    {"Currency", consumableReward.type.ToString()},
		                    {"Amount", consumableReward.Amount.ToString()},
		                    {"TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString()},
		                    {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
		                    {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
		                    {"PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString()},
		                    {"CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString()},
		                    {"TotalBattlePoints", playerManager.Model.BattlePoints.ToString()},
		                    {"RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"}
                        };

                        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
                        {
                            if (!UnityEngine.Application.isEditor)
                            {
                                Seltalio.Common.Backend.Statistics.LogEvent("IncomeEvent", headers);
                            }
                        }
                    }
                }
                else if (reward is AncientBoxRewardItem)
                {
                    var ancientBoxReward = (AncientBoxRewardItem)reward;

                    // Box rewards are always logged, one box per item, so Amount is fixed at "1".
                    var headers = new Dictionary<string, string>(GetDefaultHeaders())
                    {
		                {"Source", rewardType.ToString()},
                        {"MysteryBoxID", ancientBoxReward.AncientBoxId},
                        {"Amount", "1"},
		                {"TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString()},
		                {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
		                {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
		                {"PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString()},
		                {"CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString()},
		                {"TotalBattlePoints", playerManager.Model.BattlePoints.ToString()},
		                {"RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"}
                    };

                    if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
                    {
                        if (!UnityEngine.Application.isEditor)
                        {
                            Seltalio.Common.Backend.Statistics.LogEvent("IncomeEvent", headers);
                        }
                    }
                }
                else if (reward is AncientTokenRewardItem)
                {
                    var ancientTokenReward = (AncientTokenRewardItem)reward;

                    // Token rewards are logged with no amount check, so a zero amount is still
                    // sent.
                    var headers = new Dictionary<string, string>(GetDefaultHeaders())
                    {
		                {"Source", rewardType.ToString()}, 
                        {"AncientToken", ancientTokenReward.ancientUnit.unitData.referenceName},
                        {"Amount", ancientTokenReward.Amount.ToString()},
		                {"TimeSinceSessionStart" , ((int)(DateTime.Now - SaveGame.instance.LocalSettings.sessionStart).TotalSeconds).ToString()},
		                {"Gold", playerManager.Model.currency[GameCurrencyConstants.Gold].ToString()},
		                {"Runes", playerManager.Model.currency[GameCurrencyConstants.Token].ToString()},
		                {"PlayerLevel", (currentLevel.level != int.MaxValue ? currentLevel.level + 1 : currentLevel.level).ToString()},
		                {"CurrentStreak", GameManager.instance.PlayerProfile.Model.CurrentWinStreak.ToString()},
		                {"TotalBattlePoints", playerManager.Model.BattlePoints.ToString()},
		                {"RankInWeeklyLeague",  playerManager.Model.Tournament.you.Rank != null ? (playerManager.Model.Tournament.you.Rank.Tier + 1).ToString() : "Not in League"}
                    };

                    if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
                    {
                        if (!UnityEngine.Application.isEditor)
                        {
                            Seltalio.Common.Backend.Statistics.LogEvent("IncomeEvent", headers);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Sends one BattleEvent that holds every entry of the report beside the tutorial and match
    /// counters.
    /// </summary>
    public static void LogBattleReport(BattleReport report)
    {
        var headers = new Dictionary<string, string>(GetDefaultHeaders())
        {
            {"TutorialIndex" , (GameManager.instance.PlayerProfile.Model.TutorialCompleted ? 0 : 1).ToString()}
            , {"TutorialLevel", GameManager.instance.PlayerProfile.Model.TutorialMatches.ToString()}
            , {"MatchIndex", GameManager.instance.PlayerProfile.Model.TotalMatchesPlayed.ToString()}
        };

        foreach (var e in report.events)
        {
            // The indexer assigns instead of calling Add. A repeated event name keeps only its
            // last total, and an event name equal to a default key replaces that value instead of
            // throwing.
            headers[e.eventName] = e.total;
        }

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("BattleEvent", headers);
            }
        }
    }

    public static void LogCDNDownloadFail(string errorMessage)
    {
        var headers = new Dictionary<string, string>(GetDefaultHeaders());
        // Adds the error text to the default headers and sends it under CDNDownloadFail.
        headers.Add("ErrorMessage", errorMessage);

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("CDNDownloadFail", headers);
            }
        }
    }

    public static void LogPhotonPlayerDisconnected(string msg)
    {
        var headers = new Dictionary<string, string>(GetDefaultHeaders());
        // Logs under "PhotonPlayerDisconnected" with the text under the key "message".
        headers.Add("message", msg);

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("PhotonPlayerDisconnected", headers);
            }
        }
    }

    public static void LogPhotonConnectionFail(string cause)
    {
        var headers = new Dictionary<string, string>(GetDefaultHeaders());
        // Uses the same event name as LogPhotonPlayerDisconnected. The two are told apart by the
        // key, "Disconnect cause" here and "message" there.
        headers.Add("Disconnect cause", cause);

        if (Globals.serverState == Globals.ServerState.LIVE || Globals.serverState == Globals.ServerState.STAGING)
        {
            if (!UnityEngine.Application.isEditor)
            {
                Seltalio.Common.Backend.Statistics.LogEvent("PhotonPlayerDisconnected", headers);
            }
        }
    }
}
