using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Seltalio.Common;
using Seltalio.Common.Backend.Authentication;
using Seltalio.Common.Backend.Notifications;
using Seltalio.Common.IO;
using Seltalio.IAP;
using Seltalio.Plugins.DeviceUtility;
using Seltalio.Titan.Service.DTO.Common;
using Seltalio.Titan.Service.DTO.CoreGame;
using Seltalio.Titan.Service.DTO.Player;
using UnityEngine;
using RewardLists = Seltalio.Titan.Service.DTO.Common.Rewards;
using TitanRecord = Seltalio.Titan.Service.DTO.Common.Titan;
using TournamentRecord = Seltalio.Titan.Service.DTO.Common.Tournament;

/// <summary>
/// The offline server: plays the game's backend on one player kept as a PlayerResponse in the
/// player data folder, by the rules of the static data (Gamedata, set by GetGameSettings, which
/// must run first). Every change is saved; every answer is the player as GameData.Convert makes
/// it, given to the callback on the next frame, as a server's would come. Rewards granted by a
/// call are listed in that one answer's Rewards (the client holds them back until it adds them),
/// so each reaches the client once. The clock is the device's: read at the program's start, it
/// follows the game's time (Time.realtimeSinceStartup) from there.
/// </summary>
public partial class DefaultServer
{
    public const string PlayerFile = "offline_player.json";
    const string PurchasesFile = "offline_purchases.json";
    readonly DateTime _clockStart = DateTime.UtcNow.AddSeconds(-Time.realtimeSinceStartup);
    // The server's own records are in UTC; ServerTime gives the device's local time.
    DateTime UtcClock { get { return _clockStart.AddSeconds(Time.realtimeSinceStartup); } }
    static readonly TimeSpan TournamentLength = TimeSpan.FromDays(7);

    const int StartingGold = 1000;
    // A new player holds a charge of each, which the tutorial's potion and titan power show.
    const int StartingCharges = 1;
    const int StartingRating = 1000;
    const float StartingAILevel = 0.5f;
    const int WinExperience = 50;
    const int LossExperience = 20;
    const int WinGold = 50;
    const int LossGold = 10;
    const int WinTokens = 2;
    const int RatingFactor = 32;

    static readonly string[] AiNames = { "Aldric", "Brenna", "Corvin", "Dagny", "Eskil", "Freya", "Garrick", "Hilde" };
    static readonly string[] AiCountries = { "GB", "SE", "DE", "NO", "US", "DK", "FR", "NL" };

    PlayerResponse _player;
    HashSet<string> _redeemedPurchases;
    Guid _lastGameId;
    int _lastGameTokens;

    /// <summary>
    /// The stored player, made on first start; the daily challenge and the tournament are brought
    /// up to the clock on each use.
    /// </summary>
    PlayerResponse Player
    {
        get
        {
            if (_player == null)
            {
                _player = JsonFile.Read<PlayerResponse>(PlayerFile) ?? NewPlayer();
            }
            Refresh(_player);
            return _player;
        }
    }

    PlayerResponse NewPlayer()
    {
        string locale = DeviceUtility.GetLocale() ?? string.Empty;
        PlayerResponse player = new PlayerResponse
        {
            PlayerId = "offline",
            Name = "Player",
            Country = locale.Substring(locale.LastIndexOf('_') + 1),
            Rating = StartingRating,
            ArtificialIntelligenceLevel = StartingAILevel,
            Wallet = new Dictionary<CurrencyType, int> { { CurrencyType.Gold, StartingGold }, { CurrencyType.Token, 0 } },
            ManaCharges = StartingCharges,
            PowerCharges = StartingCharges,
            Titans = new Dictionary<int, TitanRecord>(),
            CurrentUpgradeLevels = new Dictionary<UpgradeType, int>(),
            MaximumUpgradeLevels = new Dictionary<UpgradeType, int>(),
            OneTimeClaimables = new List<string>(),
            TipsSeen = new List<string>(),
            AncientUnits = new Dictionary<int, AncientUnitData>(),
            Rewards = NoRewards(),
            DailyChallengeReward = DailyChallengeRewardStateType.Unavailable
        };
        foreach (UpgradeablesConstants type in LocalPlayer.UpgradeablesTypes)
        {
            player.CurrentUpgradeLevels[type.Convert()] = 0;
            player.MaximumUpgradeLevels[type.Convert()] = 0;
        }
        foreach (AncientUnit ancient in Gamedata.AncientsUnits)
        {
            player.AncientUnits[ancient.unitData.ID] = new AncientUnitData { UpgradeLevel = ancient.metaData.startLevel };
        }
        // Gamedata.Titans holds the non-dev titans only.
        Titan first = Gamedata.Titans[0];
        AddTitan(player, first);
        player.TitanSelected = first.titanData.ID;
        return player;
    }

    static RewardLists NoRewards()
    {
        return new RewardLists
        {
            LevelUp = new List<RewardContainer>(),
            CoreGame = new List<RewardContainer>(),
            DailyChallenge = new List<RewardContainer>(),
            OneTimeClaimable = new List<RewardContainer>(),
            Tournament = new List<RewardContainer>(),
            VideoAd = new List<RewardContainer>(),
            Store = new List<RewardContainer>()
        };
    }

    /// <summary>
    /// A new daily challenge each UTC day; a new tournament (numbered from 0) when the last one has
    /// ended, whose rank rewards are granted.
    /// </summary>
    void Refresh(PlayerResponse player)
    {
        DateTime now = UtcClock;
        if (now >= player.DailyChallengeEnd)
        {
            player.DailyChallengeReward = DailyChallengeRewardStateType.Unavailable;
            player.DailyChallengeEnd = now.Date.AddDays(1);
        }
        if (player.Tournament == null || now >= player.Tournament.Finish)
        {
            int number = 0;
            if (player.Tournament != null)
            {
                number = player.Tournament.Number + 1;
                int tier = Mathf.Clamp(Me(player).Rank, 0, Gamedata.TournamentRanks.Count - 1);
                RewardContainer box = Box(player.Rewards.Tournament);
                Grant(box, RewardType.TournamentRank, tier);
                GrantAll(player.Rewards.Tournament, Gamedata.TournamentRanks[tier].rewards);
            }
            player.Tournament = new TournamentRecord
            {
                Number = number,
                Start = now.Date,
                Finish = now.Date + TournamentLength,
                Participants = new List<TournamentParticipant> { new TournamentParticipant { TournamentParticipantType = TournamentParticipantType.ActivePlayer } }
            };
            // The other players are the opponents of the offline matches, each with the battle
            // points of their week: the first named most.
            for (int i = 0; i < AiNames.Length; i++)
            {
                player.Tournament.Participants.Add(new TournamentParticipant { TournamentParticipantType = TournamentParticipantType.Random, Name = AiNames[i], Rating = AiRating(i), BattlePoints = 2 * (AiNames.Length - i) });
            }
        }
    }

    static int AiRating(int i)
    {
        return StartingRating + (AiNames.Length / 2 - i) * 25;
    }

    static TournamentParticipant Me(PlayerResponse player)
    {
        return player.Tournament.Participants.First(x => x.TournamentParticipantType == TournamentParticipantType.ActivePlayer);
    }

    /// <summary>
    /// Orders the participants by battle points (the player first among equals) and splits the
    /// order into as many equal groups as there are ranks: the first group holds rank 0, the best.
    /// </summary>
    void Rank(TournamentRecord tournament)
    {
        List<TournamentParticipant> order = tournament.Participants.OrderByDescending(x => x.BattlePoints).ThenBy(x => x.TournamentParticipantType).ToList();
        for (int i = 0; i < order.Count; i++)
        {
            order[i].Rank = i * Gamedata.TournamentRanks.Count / order.Count;
        }
        tournament.Participants = order;
    }

    /// <summary>
    /// The player of the last answer as JSON, with the rewards it lists (the stand-in of the
    /// game's HTTP server sends it as its answer).
    /// </summary>
    public string LastAnswer { get; private set; }

    /// <summary>
    /// Saves the player and answers with it on the next frame; the rewards listed in this answer
    /// are then cleared.
    /// </summary>
    void Answer(Action<DownloadResult, LocalPlayer> callback, DownloadResult result)
    {
        PlayerResponse player = Player;
        TournamentParticipant me = Me(player);
        me.Name = player.Name;
        me.Rating = player.Rating;
        me.Experience = player.Experience;
        me.ParagonExperience = player.ParagonExperience;
        Rank(player.Tournament);
        LocalPlayer answer = Gamedata.Convert(player);
        LastAnswer = JsonConvert.SerializeObject(player);
        player.Rewards = NoRewards();
        JsonFile.Write(PlayerFile, player);
        Later(() => callback.SafeInvoke(result, answer));
    }

    static void Later(Action action)
    {
        CoroutineUtil.StartCoroutine(NextFrame(action));
    }

    static IEnumerator NextFrame(Action action)
    {
        yield return null;
        action.SafeInvoke();
    }

    int Owned(CurrencyType currency)
    {
        int amount;
        _player.Wallet.TryGetValue(currency, out amount);
        return amount;
    }

    /// <summary>
    /// Takes count times the price in the named currency. Failure when the thing has no price in
    /// it; NotEnoughCurrency, changing nothing, when the player holds too little.
    /// </summary>
    DownloadResult Pay(IDictionary<GameCurrencyConstants, int> prices, GameCurrencyConstants currency, int count = 1)
    {
        int price;
        if (prices == null || !prices.TryGetValue(currency, out price) || count < 1)
        {
            return DownloadResult.Failure;
        }
        return PayAll(new Dictionary<GameCurrencyConstants, int> { { currency, price * count } });
    }

    /// <summary>
    /// Takes every price of the list, or nothing when one of them is not covered.
    /// </summary>
    DownloadResult PayAll(IDictionary<GameCurrencyConstants, int> prices)
    {
        foreach (KeyValuePair<GameCurrencyConstants, int> price in prices)
        {
            if (Owned(price.Key.Convert()) < price.Value)
            {
                return DownloadResult.NotEnoughCurrency;
            }
        }
        foreach (KeyValuePair<GameCurrencyConstants, int> price in prices)
        {
            _player.Wallet[price.Key.Convert()] = Owned(price.Key.Convert()) - price.Value;
        }
        return DownloadResult.Success;
    }

    static RewardContainer Box(IList<RewardContainer> list, string mysteryBoxId = null)
    {
        RewardContainer box = new RewardContainer { MysteryBoxId = mysteryBoxId, Rewards = new List<Reward>() };
        list.Add(box);
        return box;
    }

    /// <summary>
    /// Applies one reward to the player and lists it in box (none: not listed). Experience past a
    /// level threshold, and paragon experience past each multiple of the paragon step, grant that
    /// level's rewards in the LevelUp list.
    /// </summary>
    void Grant(RewardContainer box, RewardType type, int amount, int bonus = 0, int? ancientId = null)
    {
        PlayerResponse player = _player;
        int total = amount + bonus;
        switch (type)
        {
            case RewardType.Experience:
                int before = player.Experience;
                player.Experience += total;
                foreach (LevelUpData level in Gamedata.Levels)
                {
                    if (level.experienceNeeded > before && level.experienceNeeded <= player.Experience)
                    {
                        GrantAll(player.Rewards.LevelUp, level.rewards);
                    }
                }
                break;
            case RewardType.ParagonExperience:
                int step = Gamedata.Paragons.experienceNeeded;
                int reached = step > 0 ? player.ParagonExperience / step : 0;
                player.ParagonExperience += total;
                for (int i = reached; step > 0 && i < player.ParagonExperience / step; i++)
                {
                    GrantAll(player.Rewards.LevelUp, Gamedata.Paragons.rewards);
                }
                break;
            case RewardType.Gold:
                player.Wallet[CurrencyType.Gold] = Owned(CurrencyType.Gold) + total;
                break;
            case RewardType.Token:
                player.Wallet[CurrencyType.Token] = Owned(CurrencyType.Token) + total;
                break;
            case RewardType.BattlePoint:
                player.BattlePoints += total;
                Me(player).BattlePoints += total;
                break;
            case RewardType.RatingPoints:
                player.Rating += total;
                break;
            case RewardType.ManaCharge:
                player.ManaCharges += total;
                break;
            case RewardType.PowerCharge:
                player.PowerCharges += total;
                break;
            case RewardType.ExperienceBooster:
                player.GamesWithExperienceBooster += total;
                break;
            case RewardType.BattlePointBooster:
                player.GamesWithBattlePointBooster += total;
                break;
            case RewardType.SkillUnlock:
                player.SkillsUnlocked += total;
                break;
            case RewardType.HitPointUpgradeUnlock:
                player.MaximumUpgradeLevels[UpgradeType.HitPoints] += total;
                break;
            case RewardType.ManaUpgradeUnlock:
                player.MaximumUpgradeLevels[UpgradeType.Mana] += total;
                break;
            case RewardType.TitanPowerCapacityUpgradeUnlock:
                player.MaximumUpgradeLevels[UpgradeType.PowerChargeCapacity] += total;
                break;
            case RewardType.ManaChargeCapacityUpgradeUnlock:
                player.MaximumUpgradeLevels[UpgradeType.ManaChargeCapacity] += total;
                break;
            case RewardType.AncientUnitToken:
                if (ancientId == null || !player.AncientUnits.ContainsKey(ancientId.Value))
                {
                    return;
                }
                player.AncientUnits[ancientId.Value].AncientTokens += total;
                break;
        }
        if (box != null)
        {
            box.Rewards.Add(new Reward { RewardType = type, RewardAmount = amount, BonusRewardAmount = bonus, AncientUnitId = ancientId });
        }
    }

    /// <summary>
    /// Grants reward items of the static data into one new container of the list; an ancient box
    /// is opened into a container of its own. A skill reward unlocks one skill (GameData.Convert
    /// numbers the skill rewards in their Amount).
    /// </summary>
    void GrantAll(IList<RewardContainer> list, List<RewardItem> items)
    {
        RewardContainer box = Box(list);
        foreach (RewardItem item in items)
        {
            RewardData data = GameData.ConvertRewardToServerSettings(item);
            if (data.type == RewardType.MysteryBox)
            {
                OpenBox(list, data.AncientBoxId);
            }
            else if (data.type != 0)
            {
                Grant(box, data.type, item is SkillRewardItem ? 1 : data.amount, 0, data.AncientId);
            }
        }
    }

    /// <summary>
    /// An ancient box holds the tokens that the least upgraded ancient still lacks for its next
    /// step (at least one); empty when every ancient is at its last level.
    /// </summary>
    void OpenBox(IList<RewardContainer> list, string boxId)
    {
        RewardContainer box = Box(list, boxId);
        AncientUnit pick = null;
        foreach (AncientUnit ancient in Gamedata.AncientsUnits)
        {
            AncientUnitData data;
            if (_player.AncientUnits.TryGetValue(ancient.unitData.ID, out data) && data.UpgradeLevel < ancient.metaData.upgrades.Count &&
                (pick == null || data.UpgradeLevel < _player.AncientUnits[pick.unitData.ID].UpgradeLevel))
            {
                pick = ancient;
            }
        }
        if (pick != null)
        {
            AncientUnitData data = _player.AncientUnits[pick.unitData.ID];
            int lacking = pick.metaData.upgrades[data.UpgradeLevel].AncientTokens - data.AncientTokens;
            Grant(box, RewardType.AncientUnitToken, Mathf.Max(1, lacking), 0, pick.unitData.ID);
        }
    }

    static void AddTitan(PlayerResponse player, Titan titan)
    {
        TitanRecord record = new TitanRecord
        {
            TitanType = titan.titanData.ID,
            SkillTree = new Dictionary<int, SkillType>(),
            DeselectedUnits = new List<int>(),
            DeselectedSpells = new List<int>(),
            Skins = new Dictionary<int, Skin>()
        };
        AddSkin(record, titan.skins[0]);
        record.SelectedSkin = TitanExtensions.CombinedSkinId(record.TitanType, titan.skins[0].skinID);
        player.Titans[record.TitanType] = record;
    }

    static void AddSkin(TitanRecord record, TitanSkinData skin)
    {
        record.Skins[TitanExtensions.CombinedSkinId(record.TitanType, skin.skinID)] = new Skin { TokensToUnlockMastery = MasteryPrice(skin, 0) };
    }

    /// <summary>
    /// The island mastery's token price falls with the matches played in the skin, to nothing when
    /// they reach MatchesToUnlockMastery: e.g. 20 in total, 5 matches, 2 played gives 12.
    /// </summary>
    static int MasteryPrice(TitanSkinData skin, int progress)
    {
        int total;
        skin.islandMastery.UnlockTotalPrice.TryGetValue(GameCurrencyConstants.Token, out total);
        int matches = skin.islandMastery.MatchesToUnlockMastery;
        return matches > 0 ? total * (matches - progress) / matches : total;
    }

    /// <summary>
    /// The store's product list: the JSON array of the item manager, read when
    /// ITEMMANAGER_URL_DEFAULT names a file; empty otherwise (no address is reached offline).
    /// </summary>
    static List<Product> Products()
    {
        string url = Globals.serverSettings.ITEMMANAGER_URL_DEFAULT;
        Uri uri;
        if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile && File.Exists(uri.LocalPath))
        {
            return JsonConvert.DeserializeObject<List<Product>>(File.ReadAllText(uri.LocalPath)) ?? new List<Product>();
        }
        return new List<Product>();
    }

    public void GetPlayerInfo(Action<DownloadResult, LocalPlayer> callback = null)
    {
        Answer(callback, DownloadResult.Success);
    }

    /// <summary>
    /// An opponent picked by the number of games played, rated within 50 points of the player.
    /// </summary>
    public void GetAiInfo(Action<DownloadResult, AI> callback = null)
    {
        PlayerResponse player = Player;
        int pick = player.NumberOfGamesPlayed;
        FakePlayerResponse ai = new FakePlayerResponse
        {
            Name = AiNames[pick % AiNames.Length],
            Country = AiCountries[pick * 3 % AiCountries.Length],
            Rating = AiRating(player)
        };
        Later(() => callback.SafeInvoke(DownloadResult.Success, GameData.ConvertAi(ai)));
    }

    /// <summary>
    /// The rating of the opponent GetAiInfo gives for the next match. The match report carries no
    /// rating for the computer (its settings hold it only as aiMatchmakingRating), so FinishMatch
    /// rates a match against the computer with this one.
    /// </summary>
    static int AiRating(PlayerResponse player)
    {
        return Mathf.Max(0, player.Rating + player.NumberOfGamesPlayed * 37 % 101 - 50);
    }

    /// <summary>
    /// The titan is owned with its first skin, and selected.
    /// </summary>
    public void PurchaseTitan(int titanId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        Titan titan = Gamedata.Titans.Find(x => x.titanData.ID == titanId);
        DownloadResult result = titan == null || player.Titans.ContainsKey(titanId) ? DownloadResult.Failure : Pay(titan.titanData.prices, currencyType);
        if (result == DownloadResult.Success)
        {
            AddTitan(player, titan);
            player.TitanSelected = titanId;
        }
        Answer(callback, result);
    }

    public void PurchaseManaCharges(int amount, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PurchaseConsumable(ConsumableConstants.ManaCharge, amount, currencyType, callback);
    }

    public void PurchasePowerCharges(int amount, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PurchaseConsumable(ConsumableConstants.PowerCharge, amount, currencyType, callback);
    }

    void PurchaseConsumable(ConsumableConstants consumable, int amount, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback)
    {
        PlayerResponse player = Player;
        ConsumableConstantsProperties properties;
        DownloadResult result = Gamedata.ConsumablesEnumProperties.TryGetValue(consumable, out properties) ? Pay(properties.PricesPerUnit, currencyType, amount) : DownloadResult.Failure;
        if (result == DownloadResult.Success)
        {
            Grant(null, new ConsumableRewardItem { type = consumable, Amount = amount });
        }
        Answer(callback, result);
    }

    void Grant(RewardContainer box, RewardItem item)
    {
        RewardData data = GameData.ConvertRewardToServerSettings(item);
        Grant(box, data.type, data.amount, 0, data.AncientId);
    }

    public void PurchaseBundle(int bundleId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        PurchasebleBundlePack bundle = Gamedata.ConsumableBundles.Find(x => x.BundleId == bundleId);
        DownloadResult result = bundle == null ? DownloadResult.Failure : Pay(bundle.Cost, currencyType);
        if (result == DownloadResult.Success)
        {
            foreach (KeyValuePair<ConsumableConstants, int> pair in bundle.Consumables)
            {
                Grant(null, new ConsumableRewardItem { type = pair.Key, Amount = pair.Value });
            }
        }
        Answer(callback, result);
    }

    public void PurchaseAncientBox(string product, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        MysteryBoxShopBundle bundle = Gamedata.AncientBundles.Find(x => x.ID == product);
        DownloadResult result = bundle == null ? DownloadResult.Failure : Pay(bundle.Cost, currencyType);
        if (result == DownloadResult.Success)
        {
            OpenBox(player.Rewards.Store, bundle.ID);
        }
        Answer(callback, result);
    }

    /// <summary>
    /// The next upgrade step (upgrades[level]; level 0 is locked) needs its tokens, which it
    /// uses up, and costs its price.
    /// </summary>
    public void PurchaseAncientUpgrade(int ancientId, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        AncientUnit ancient = Gamedata.AncientsUnits.Find(x => x.unitData.ID == ancientId);
        AncientUnitData data;
        DownloadResult result = DownloadResult.Failure;
        if (ancient != null && player.AncientUnits.TryGetValue(ancientId, out data) && data.UpgradeLevel < ancient.metaData.upgrades.Count &&
            data.AncientTokens >= ancient.metaData.upgrades[data.UpgradeLevel].AncientTokens)
        {
            AncientProperties.AncientUpgrade step = ancient.metaData.upgrades[data.UpgradeLevel];
            result = PayAll(step.Cost);
            if (result == DownloadResult.Success)
            {
                data.AncientTokens -= step.AncientTokens;
                data.UpgradeLevel++;
            }
        }
        Answer(callback, result);
    }

    void WatchVideo(int bundleId, Action<DownloadResult, LocalPlayer> callback)
    {
        PlayerResponse player = Player;
        VideoBundlePack bundle = Gamedata.VideoBundles.Find(x => x.BundleId == bundleId) ?? (Gamedata.FrontScreenVideoBundle.BundleId == bundleId ? Gamedata.FrontScreenVideoBundle : null);
        if (bundle != null)
        {
            GrantAll(player.Rewards.VideoAd, bundle.rewards);
            player.LastVideoAdSeen = UtcClock;
        }
        Answer(callback, bundle != null ? DownloadResult.Success : DownloadResult.Failure);
    }

    public void SelectTitan(int titanId, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        bool owned = player.Titans.ContainsKey(titanId);
        if (owned)
        {
            player.TitanSelected = titanId;
        }
        Answer(callback, owned ? DownloadResult.Success : DownloadResult.Failure);
    }

    /// <summary>
    /// One pick per unlocked skill: -1 (none), 0 or 1; stored 1-based as the server's SkillType.
    /// </summary>
    public void SelectSkills(int titanId, List<int> skillSelections, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        TitanRecord record;
        bool valid = player.Titans.TryGetValue(titanId, out record) && skillSelections.Count <= player.SkillsUnlocked && skillSelections.TrueForAll(x => x >= -1 && x <= 1);
        if (valid)
        {
            record.SkillTree = new Dictionary<int, SkillType>();
            for (int i = 0; i < skillSelections.Count; i++)
            {
                record.SkillTree[i] = (SkillType)(skillSelections[i] + 1);
            }
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    /// <summary>
    /// The unlock costs the skin's current mastery price, in tokens.
    /// </summary>
    public void PurchaseIsland(int titanId, int skinId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        TitanRecord record;
        Skin skin = null;
        DownloadResult result = DownloadResult.Failure;
        if (player.Titans.TryGetValue(titanId, out record) && record.Skins.TryGetValue(TitanExtensions.CombinedSkinId(titanId, skinId), out skin) && !skin.IslandMasteryUnlocked)
        {
            result = Pay(new Dictionary<GameCurrencyConstants, int> { { GameCurrencyConstants.Token, skin.TokensToUnlockMastery } }, currencyType);
        }
        if (result == DownloadResult.Success)
        {
            skin.IslandMasteryUnlocked = true;
        }
        Answer(callback, result);
    }

    /// <summary>
    /// At most GameData's DESELECTED_UNIT_LIMIT units and DESELECTED_SPELL_LIMIT spells.
    /// </summary>
    public void DeSelectUnitsAndSpells(int titanId, HashSet<int> unitDeselections, HashSet<int> spellDeselections, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        TitanRecord record;
        bool valid = player.Titans.TryGetValue(titanId, out record) && unitDeselections.Count <= Gamedata.DESELECTED_UNIT_LIMIT && spellDeselections.Count <= Gamedata.DESELECTED_SPELL_LIMIT;
        if (valid)
        {
            record.DeselectedUnits = new List<int>(unitDeselections);
            record.DeselectedSpells = new List<int>(spellDeselections);
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    public void PurchaseOutfit(int titanId, int skinId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        TitanRecord record;
        Titan titan = Gamedata.Titans.Find(x => x.titanData.ID == titanId);
        TitanSkinData skin = titan != null ? titan.skins.Find(x => x.skinID == skinId) : null;
        DownloadResult result = DownloadResult.Failure;
        if (skin != null && player.Titans.TryGetValue(titanId, out record) && !record.Skins.ContainsKey(TitanExtensions.CombinedSkinId(titanId, skinId)))
        {
            result = Pay(skin.prices, currencyType);
            if (result == DownloadResult.Success)
            {
                AddSkin(record, skin);
            }
        }
        Answer(callback, result);
    }

    /// <summary>
    /// Every titan and skin named must be owned, or nothing changes.
    /// </summary>
    public void SelectOutfits(Dictionary<int, int> selectedOutfits, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        bool valid = true;
        foreach (KeyValuePair<int, int> pair in selectedOutfits)
        {
            TitanRecord record;
            valid &= player.Titans.TryGetValue(pair.Key, out record) && record.Skins.ContainsKey(TitanExtensions.CombinedSkinId(pair.Key, pair.Value));
        }
        if (valid)
        {
            foreach (KeyValuePair<int, int> pair in selectedOutfits)
            {
                player.Titans[pair.Key].SelectedSkin = TitanExtensions.CombinedSkinId(pair.Key, pair.Value);
            }
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    public void StartMatch(int AncientUnitId, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        player.AncientUnitSelected = AncientUnitId < 0 ? (int?)null : AncientUnitId;
        player.CurrentlyPlaying = UtcClock;
        Answer(callback, DownloadResult.Success);
    }

    /// <summary>
    /// Applies a finished match: games played, win streak, the tutorial step on a tutorial win, the
    /// daily challenge (done by a win), the selected skin's mastery progress, and the rewards listed
    /// in CoreGame: experience (paragon once the levels are done), battle points (a win gives 1,
    /// plus 1 for each third of health kept, at most 3), gold, tokens on a win, and an Elo rating
    /// change against the opponent's rating. A booster adds as much again as a bonus and is used up
    /// by the match.
    /// </summary>
    public void FinishMatch(Guid MatchId, CoreGamePlayerReport local, CoreGamePlayerReport remote, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        bool win = local.GameState == GameStateType.Win;
        int remoteRating = remote.ArtificialIntelligence ? AiRating(player) : remote.Rating;
        player.NumberOfGamesPlayed++;
        player.WonLastGame = win;
        player.CurrentWinStreak = win ? player.CurrentWinStreak + 1 : 0;
        player.CurrentlyPlaying = null;
        if (win && player.TutorialStep < Gamedata.WinsNeededToCompleteTutorial)
        {
            player.TutorialStep++;
        }
        if (win && player.DailyChallengeReward == DailyChallengeRewardStateType.Unavailable)
        {
            player.DailyChallengeReward = DailyChallengeRewardStateType.Available;
        }

        RewardContainer box = Box(player.Rewards.CoreGame);
        int experience = win ? WinExperience : LossExperience;
        bool paragon = Gamedata.Levels.Count > 0 && player.Experience >= Gamedata.Levels[Gamedata.Levels.Count - 1].experienceNeeded;
        Grant(box, paragon ? RewardType.ParagonExperience : RewardType.Experience, experience, player.GamesWithExperienceBooster > 0 ? experience : 0);
        int battlePoints = win ? 1 + Mathf.Min(2, 3 * local.RemainingHealthPoints / Mathf.Max(1, local.StartingHealthPoints)) : 0;
        Grant(box, RewardType.BattlePoint, battlePoints, player.GamesWithBattlePointBooster > 0 ? battlePoints : 0);
        player.GamesWithExperienceBooster = Mathf.Max(0, player.GamesWithExperienceBooster - 1);
        player.GamesWithBattlePointBooster = Mathf.Max(0, player.GamesWithBattlePointBooster - 1);
        Grant(box, RewardType.Gold, win ? WinGold : LossGold);
        if (win)
        {
            Grant(box, RewardType.Token, WinTokens);
        }
        double expected = 1.0 / (1.0 + Math.Pow(10.0, (remoteRating - player.Rating) / 400.0));
        int rating = (int)Math.Round(RatingFactor * ((win ? 1.0 : 0.0) - expected));
        Grant(box, RewardType.RatingPoints, Mathf.Max(rating, -player.Rating));
        _lastGameId = MatchId;
        _lastGameTokens = win ? WinTokens : 0;

        TitanRecord record;
        Skin skin;
        Titan titan = Gamedata.Titans.Find(x => x.titanData.ID == player.TitanSelected);
        if (titan != null && player.Titans.TryGetValue(player.TitanSelected, out record) && record.Skins.TryGetValue(record.SelectedSkin, out skin))
        {
            TitanSkinData data = titan.skins.Find(x => TitanExtensions.CombinedSkinId(record.TitanType, x.skinID) == record.SelectedSkin);
            if (data != null && !skin.IslandMasteryUnlocked)
            {
                skin.Progress = Mathf.Min(skin.Progress + 1, data.islandMastery.MatchesToUnlockMastery);
                skin.TokensToUnlockMastery = MasteryPrice(data, skin.Progress);
            }
        }
        Answer(callback, DownloadResult.Success);
    }

    /// <summary>
    /// MysteryBoxClaim gives an ancient box, FirstHealthUpgrade the first hit point upgrade,
    /// LikeSpellbindersPage the 100 gold its shop cell offers; each code is granted once.
    /// </summary>
    public void ClaimOneTime(string code, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        bool valid = !string.IsNullOrEmpty(code) && !player.OneTimeClaimables.Contains(code);
        if (valid)
        {
            player.OneTimeClaimables.Add(code);
            if (code == LocalPlayer.OneTimeClaim.MysteryBoxClaim && Gamedata.AncientBundles.Count > 0)
            {
                OpenBox(player.Rewards.OneTimeClaimable, Gamedata.AncientBundles[0].ID);
            }
            else if (code == LocalPlayer.OneTimeClaim.LikeSpellbindersPage)
            {
                Grant(Box(player.Rewards.OneTimeClaimable), RewardType.Gold, 100);
            }
            else if (code == LocalPlayer.OneTimeClaim.FirstHealthUpgrade)
            {
                int level = Mathf.Max(1, player.CurrentUpgradeLevels[UpgradeType.HitPoints]);
                player.CurrentUpgradeLevels[UpgradeType.HitPoints] = level;
                player.MaximumUpgradeLevels[UpgradeType.HitPoints] = Mathf.Max(level, player.MaximumUpgradeLevels[UpgradeType.HitPoints]);
            }
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    /// <summary>
    /// The reward of a challenge done today, once; twice over with the video.
    /// </summary>
    public void ClaimDailyChallengeReward(bool withVideo, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        bool valid = player.DailyChallengeReward == DailyChallengeRewardStateType.Available;
        if (valid)
        {
            player.DailyChallengeReward = DailyChallengeRewardStateType.Claimed;
            for (int i = 0; i < (withVideo ? 2 : 1); i++)
            {
                GrantAll(player.Rewards.DailyChallenge, Gamedata.DailyChallengeReward.Rewards);
            }
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    /// <summary>
    /// The tokens of the last match finished in this session, once more.
    /// </summary>
    public void DoubleUpGameOver(Guid gameID, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        bool valid = gameID == _lastGameId && _lastGameTokens > 0;
        if (valid)
        {
            Grant(Box(player.Rewards.CoreGame), RewardType.Token, _lastGameTokens);
            _lastGameId = Guid.Empty;
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    public void AddSeenTip(string tip, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        if (!player.TipsSeen.Contains(tip))
        {
            player.TipsSeen.Add(tip);
        }
        Answer(callback, DownloadResult.Success);
    }

    /// <summary>
    /// Offline there are no friends to add to the tournament.
    /// </summary>
    public void UpdateFacebookFriends(List<string> facebookFriendIds, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Answer(callback, DownloadResult.Success);
    }

    /// <summary>
    /// A name of MinMaxRenameCharacters (x to y) characters, free of the profanity list's words.
    /// </summary>
    public void UpdateName(string name, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        bool valid = name != null && name.Length >= Gamedata.MinMaxRenameCharacters.x && name.Length <= Gamedata.MinMaxRenameCharacters.y &&
            !Gamedata.Profanity.List.Exists(x => !string.IsNullOrEmpty(x) && name.IndexOf(x, StringComparison.OrdinalIgnoreCase) >= 0);
        if (valid)
        {
            player.Name = name;
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    /// <summary>
    /// From level n to n + 1, below the maximum, for prices[n] in the named currency.
    /// </summary>
    public void Upgrade(GameCurrencyConstants currencyType, UpgradeablesConstants upgrade, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        UpgradeType type = upgrade.Convert();
        int level = player.CurrentUpgradeLevels[type];
        UpgradeablesConstantsProperties properties;
        DownloadResult result = DownloadResult.Failure;
        if (level < player.MaximumUpgradeLevels[type] && Gamedata.UpgradablesEnumProperties.TryGetValue(upgrade, out properties) && level < properties.prices.Count)
        {
            result = Pay(properties.prices[level], currencyType);
        }
        if (result == DownloadResult.Success)
        {
            player.CurrentUpgradeLevels[type] = level + 1;
        }
        Answer(callback, result);
    }

    /// <summary>
    /// Pays out a store purchase that the purchase validation confirmed (it gave a purchase token)
    /// for a product of the list: its gold and tokens, or its titan. Each purchase token pays once.
    /// The client lists a currency pack's payout as a reward itself (IAPManager.AddShopRewards).
    /// </summary>
    public void ValidateIAP(string purchaseToken, string itemManagerToken, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        if (_redeemedPurchases == null)
        {
            _redeemedPurchases = JsonFile.Read<HashSet<string>>(PurchasesFile) ?? new HashSet<string>();
        }
        Product product = Products().Find(x => !string.IsNullOrEmpty(x.token) && x.token == itemManagerToken);
        bool valid = !string.IsNullOrEmpty(purchaseToken) && product != null && _redeemedPurchases.Add(purchaseToken);
        if (valid)
        {
            Grant(null, RewardType.Gold, product.goldPayout);
            Grant(null, RewardType.Token, product.tokenPayout);
            Titan titan = Gamedata.Titans.Find(x => x.titanData.ID == product.titanIdentifier);
            if (product.goldPayout <= 0 && product.tokenPayout <= 0 && titan != null && !player.Titans.ContainsKey(titan.titanData.ID))
            {
                AddTitan(player, titan);
            }
            player.MadeAnyInAppPurchase = true;
            JsonFile.Write(PurchasesFile, _redeemedPurchases);
        }
        Answer(callback, valid ? DownloadResult.Success : DownloadResult.Failure);
    }

    public void Authenticate(Action<bool, SeltalioAuthError> handler)
    {
        Later(() => handler.SafeInvoke(true, SeltalioAuthError.None));
    }

    public void DetachFacebook(Action callback)
    {
        Later(callback);
    }

    public void AddCheatGold(int amount, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        Grant(null, RewardType.Gold, Mathf.Max(amount, -Owned(CurrencyType.Gold)));
        Answer(callback, DownloadResult.Success);
    }

    /// <summary>
    /// Experience straight into the profile; levels reached on the way grant their rewards.
    /// </summary>
    public void AddCheatExperience(int experienceAmount, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        Grant(null, RewardType.Experience, Mathf.Max(experienceAmount, -player.Experience));
        Answer(callback, DownloadResult.Success);
    }

    public void AddCheatBattlePoints(int amount, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        Grant(null, RewardType.BattlePoint, Mathf.Max(amount, -player.BattlePoints));
        Answer(callback, DownloadResult.Success);
    }

    public void AddCheatSkinTokens(int amount, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        Grant(null, RewardType.Token, Mathf.Max(amount, -Owned(CurrencyType.Token)));
        Answer(callback, DownloadResult.Success);
    }

    public void AddCheatExperienceBooster(int amount, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        Grant(null, RewardType.ExperienceBooster, Mathf.Max(amount, -player.GamesWithExperienceBooster));
        Answer(callback, DownloadResult.Success);
    }

    public void AddCheatBattlePointBooster(int amount, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        Grant(null, RewardType.BattlePointBooster, Mathf.Max(amount, -player.GamesWithBattlePointBooster));
        Answer(callback, DownloadResult.Success);
    }

    /// <summary>
    /// Uses one of the consumable in a match; Failure when none is left.
    /// </summary>
    public void ConsumableUsed(ConsumableConstants consumable, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        int left = consumable == ConsumableConstants.ManaCharge ? player.ManaCharges :
            consumable == ConsumableConstants.PowerCharge ? player.PowerCharges :
            consumable == ConsumableConstants.ExperienceBoost ? player.GamesWithExperienceBooster : player.GamesWithBattlePointBooster;
        if (left > 0)
        {
            Grant(null, new ConsumableRewardItem { type = consumable, Amount = -1 });
        }
        Answer(callback, left > 0 ? DownloadResult.Success : DownloadResult.Failure);
    }

    public void SetTutorial(int step, Action<DownloadResult, LocalPlayer> callback = null)
    {
        PlayerResponse player = Player;
        player.TutorialStep = Mathf.Max(0, step);
        Answer(callback, DownloadResult.Success);
    }

    public void GetGlobalLeaderBoard(Action<DownloadResult, LeaderBoard> callback = null)
    {
        GetCountryLeaderBoard(null, callback);
    }

    /// <summary>
    /// Offline the board holds the player and the opponents of the offline matches, by rating (the
    /// player first among equals); a country's board those of that country. Ranks count from 0; the
    /// player is -1 on the board of another country.
    /// </summary>
    public void GetCountryLeaderBoard(string country, Action<DownloadResult, LeaderBoard> callback = null)
    {
        PlayerResponse player = Player;
        LeaderboardPlayerResponse me = new LeaderboardPlayerResponse
        {
            Name = player.Name,
            Country = player.Country,
            RatingPoints = player.Rating,
            Experience = player.Experience,
            ParagonExperience = player.ParagonExperience,
            Rank = -1
        };
        List<LeaderboardPlayerResponse> all = new List<LeaderboardPlayerResponse> { me };
        for (int i = 0; i < AiNames.Length; i++)
        {
            all.Add(new LeaderboardPlayerResponse { Name = AiNames[i], Country = AiCountries[i], RatingPoints = AiRating(i) });
        }
        List<LeaderboardPlayerResponse> board = all.Where(x => country == null || x.Country == country).OrderByDescending(x => x.RatingPoints).ThenBy(x => x != me).ToList();
        for (int i = 0; i < board.Count; i++)
        {
            board[i].Rank = i;
        }
        LeaderBoard answer = Gamedata.Convert(new LeaderboardResponse { Player = me, Leaderboard = board });
        Later(() => callback.SafeInvoke(DownloadResult.Success, answer));
    }

    public void RequestIAPProducts(string deviceId, Action<DownloadResult, List<Product>> callback)
    {
        List<Product> products = Products();
        Later(() => callback.SafeInvoke(DownloadResult.Success, products));
    }

    public INotificationSubscriptionServer GetNotificationSubscriptionServer()
    {
        // Offline there is no push service: the game's own stand-in takes every subscription.
        return new NotificationsManager.DummyNotificationSubscriptionServer();
    }
}
