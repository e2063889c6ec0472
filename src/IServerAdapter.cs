/*
 * Declares the client's whole set of server requests as methods that return nothing and report
 * back later through a callback. Most callbacks take a DownloadResult first and the request's
 * payload second: the full LocalPlayer for anything that changes the player, or an AI, GameData,
 * LeaderBoard or product list for reads. Authentication, Facebook detaching, product requests and
 * the notification server follow other shapes, noted where they are declared.
 */
using System;
using System.Collections.Generic;
using Seltalio.Common.Backend.Authentication;
using Seltalio.Common.Backend.Notifications;
using Seltalio.IAP;
using Seltalio.Titan.Service.DTO.CoreGame;

/// <summary>
/// The game's server as the client sees it: ServerAdapter talks to the HTTP server, DefaultServer
/// plays offline. Each call answers through its callback with the result and the player's new
/// state.
/// </summary>
public interface IServerAdapter
{
    /// <summary>
    /// ServerTime can only be read through the interface, while TestDownloadResult and Gamedata can
    /// also be assigned by any holder of it.
    /// </summary>
    DateTime ServerTime { get; }
    DownloadResult TestDownloadResult { get; set; }
    GameData Gamedata { get; set; }

    /// <summary>
    /// The callback defaults to null here and on every later request up to GetCountryLeaderBoard,
    /// so a caller that needs neither the result nor the returned player may leave it out.
    /// </summary>
    void GetPlayerInfo(Action<DownloadResult, LocalPlayer> callback = null);
    void GetAiInfo(Action<DownloadResult, AI> callback = null);
    void GetGameSettings(Action<DownloadResult, GameData> callback = null);

    /// <summary>
    /// The purchase calls down to PurchaseAncientBox name the currency to pay with;
    /// PurchaseAncientBox picks its item by a product string rather than an int ID, and
    /// PurchaseAncientUpgrade and WatchVideoBundle take no currency.
    /// </summary>
    void PurchaseTitan(int titanId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null);
    void PurchaseManaCharges(int amount, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null);
    void PurchasePowerCharges(int amount, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null);
    void PurchaseBundle(int bundleId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null);
    void PurchaseAncientBox(string product, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null);
    void PurchaseAncientUpgrade(int ancientId, Action<DownloadResult, LocalPlayer> callback = null);
    void WatchVideoBundle(int bundleId, Action<DownloadResult, LocalPlayer> callback = null);

    void SelectTitan(int titanId, Action<DownloadResult, LocalPlayer> callback = null);
    void SelectSkills(int titanId, List<int> skillSelections, Action<DownloadResult, LocalPlayer> callback = null);
    void PurchaseIsland(int titanId, int skinId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null);
    /// <summary>
    /// Deselections arrive as two sets for one titan, so an ID given twice counts once and units
    /// and spells never share a collection.
    /// </summary>
    void DeSelectUnitsAndSpells(int titanId, HashSet<int> unitDeselections, HashSet<int> spellDeselections, Action<DownloadResult, LocalPlayer> callback = null);
    void PurchaseOutfit(int titanId, int skinId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null);
    /// <summary>
    /// Takes one int-to-int map instead of a titanId, so several entries travel in a single
    /// request.
    /// </summary>
    void SelectOutfits(Dictionary<int, int> selectedOutfits, Action<DownloadResult, LocalPlayer> callback = null);

    void StartMatch(int AncientUnitId, Action<DownloadResult, LocalPlayer> callback = null);
    /// <summary>
    /// FinishMatch names the match by Guid and carries a report for each side, local and remote.
    /// </summary>
    void FinishMatch(Guid MatchId, CoreGamePlayerReport local, CoreGamePlayerReport remote, Action<DownloadResult, LocalPlayer> callback = null);

    void ClaimOneTime(string code, Action<DownloadResult, LocalPlayer> callback = null);
    void ClaimDailyChallengeReward(bool withVideo, Action<DownloadResult, LocalPlayer> callback = null);
    void DoubleUpGameOver(Guid gameID, Action<DownloadResult, LocalPlayer> callback = null);
    void AddSeenTip(string tip, Action<DownloadResult, LocalPlayer> callback = null);
    void UpdateFacebookFriends(List<string> facebookFriendIds, Action<DownloadResult, LocalPlayer> callback = null);
    void UpdateName(string name, Action<DownloadResult, LocalPlayer> callback = null);
    void Upgrade(GameCurrencyConstants currencyType, UpgradeablesConstants upgrade, Action<DownloadResult, LocalPlayer> callback = null);
    void ValidateIAP(string purchaseToken, string itemManagerToken, Action<DownloadResult, LocalPlayer> callback = null);

    /// <summary>
    /// Authenticate's handler is required and receives a success flag and a SeltalioAuthError
    /// instead of a DownloadResult; DetachFacebook's required callback receives no result at all.
    /// </summary>
    void Authenticate(Action<bool, SeltalioAuthError> handler);
    void DetachFacebook(Action callback);

    void AddCheatGold(int amount, Action<DownloadResult, LocalPlayer> callback = null);
    void AddCheatExperience(int experienceAmount, Action<DownloadResult, LocalPlayer> callback = null);
    void AddCheatBattlePoints(int amount, Action<DownloadResult, LocalPlayer> callback = null);
    void AddCheatSkinTokens(int amount, Action<DownloadResult, LocalPlayer> callback = null);
    void ConsumableUsed(ConsumableConstants consumable, Action<DownloadResult, LocalPlayer> callback = null);
    void AddCheatExperienceBooster(int amount, Action<DownloadResult, LocalPlayer> callback = null);
    void AddCheatBattlePointBooster(int amount, Action<DownloadResult, LocalPlayer> callback = null);
    void SetTutorial(int step, Action<DownloadResult, LocalPlayer> callback = null);

    void GetGlobalLeaderBoard(Action<DownloadResult, LeaderBoard> callback = null);
    void GetCountryLeaderBoard(string country, Action<DownloadResult, LeaderBoard> callback = null);

    /// <summary>
    /// This callback has no default, and GetNotificationSubscriptionServer returns its object
    /// directly instead of through a callback.
    /// </summary>
    void RequestIAPProducts(string deviceId, Action<DownloadResult, List<Product>> callback);
    INotificationSubscriptionServer GetNotificationSubscriptionServer();
}
