/*
 * Wraps an HttpAdapter so the game can call its backend through typed methods. Most methods build
 * a URL from Globals.serverSettings.SERVER_URL, send an authenticated GET or POST, and get back a
 * PlayerResponse. That response is stored in _player, turned into a LocalPlayer by the current
 * Gamedata, and passed to the caller's callback through SafeInvoke. GetGameSettings replaces
 * Gamedata, so player conversions done before it has succeeded use the empty GameData made in the
 * constructor. A few cheat methods send no request and reconvert the cached _player. Store
 * products and the notification server use their own URLs from the settings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Seltalio.Common.Backend.Authentication;
using Seltalio.Common.Backend.Notifications;
using Seltalio.IAP;
using Seltalio.Titan.Service.DTO;
using Seltalio.Titan.Service.DTO.Admin;
using Seltalio.Titan.Service.DTO.Common;
using Seltalio.Titan.Service.DTO.CoreGame;
using Seltalio.Titan.Service.DTO.Login;
using Seltalio.Titan.Service.DTO.Player;
using Seltalio.Titan.Service.DTO.Purchase;
using Seltalio.Titan.Service.DTO.Titan;


/// <summary>
/// Implements IServerAdapter. All network work, authentication and server-time tracking go to the
/// wrapped adapter; this class only shapes requests and converts responses.
/// </summary>
public class ServerAdapter : IServerAdapter {
    /// <summary>
    /// Shared by every call, including Authenticate and GetNotificationSubscriptionServer, which
    /// reads its Auth.
    /// </summary>
    private readonly HttpAdapter adapter;

    /// <summary>
    /// Holds the most recent PlayerResponse from any player-returning call. It starts as an empty
    /// instance rather than null, so the cheat methods that reconvert it still have an object to
    /// convert before any response has arrived.
    /// </summary>
    private PlayerResponse _player = new PlayerResponse();


    public ServerAdapter(HttpAdapter adapter) {
        this.adapter = adapter;
        // Stays an empty GameData until GetGameSettings deserializes the server's static data and
        // replaces it.
        Gamedata = new GameData();
    }

    /// <summary>
    /// Read straight from the adapter on each access; nothing is cached here.
    /// </summary>
    public DateTime ServerTime {
        get { return adapter.ServerTime; }
    }

    /// <summary>
    /// Passes through to the adapter in both directions, so setting it here changes what the
    /// adapter holds.
    /// </summary>
    public DownloadResult TestDownloadResult {
        get { return adapter.TestDownloadResult; }
        set { adapter.TestDownloadResult = value; }
    }

    public GameData Gamedata { get; set; }

    /// <summary>
    /// Authenticated GET of the player's own record. The response is cached in _player before the
    /// callback runs, so later cheat calls reconvert this state.
    /// </summary>
    public void GetPlayerInfo(Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedGet(new Uri(Globals.serverSettings.SERVER_URL + "api/player/info"),
                            delegate(DownloadResult result, PlayerResponse player) {
                                // Assigned whatever the result, so after a failed call _player
                                // holds whatever the adapter passed for player.
                                _player = player;
                                callback.SafeInvoke(result, Gamedata.Convert(player));
                            });
    }

    /// <summary>
    /// Unlike the player calls, this leaves _player alone and converts through the static
    /// GameData.ConvertAi, so it does not depend on the loaded Gamedata.
    /// </summary>
    public void GetAiInfo(Action<DownloadResult, AI> callback = null) {
        adapter.CreateAuthedGet(new Uri(Globals.serverSettings.SERVER_URL + "api/player/ai"),
           delegate(DownloadResult result, FakePlayerResponse ai) {
               callback.SafeInvoke(result, GameData.ConvertAi(ai));
           });
    }


    /// <summary>
    /// Sends the titan id and the converted currency in a TitanRequest, the same request type
    /// SelectTitan uses without a currency.
    /// </summary>
    public void PurchaseTitan(int titanId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/titan"),
            new TitanRequest(){ TitanType = titanId, Currency = currencyType.Convert() },
                    delegate(DownloadResult result, PlayerResponse player) {
                        _player = player;
                        callback.SafeInvoke(result, Gamedata.Convert(player));
                    });
    }

    /// <summary>
    /// Uses the unauthenticated CreateGet with an untyped callback and the RegisterStaticDataHash
    /// flag, unlike the other calls, which use IgnoreStaticDataHash or no flag. The body comes back
    /// raw, and this method deserializes it itself.
    /// </summary>
    public void GetGameSettings(Action<DownloadResult, GameData> callback = null) {
        adapter.CreateGet(new Uri(Globals.serverSettings.SERVER_URL + "api/settings/client"),
            delegate(DownloadResult result, object s) {
                // Only a successful download is deserialized. The cast to string assumes the
                // adapter delivers the body as text.
                if (result == DownloadResult.Success) {
                    // Deserialization runs asynchronously, so the callback fires later from the
                    // completion delegate rather than before this method returns.
                    // TypeNameHandling.Objects makes Json.NET read type names embedded in the JSON
                    // to build the concrete object types.
                    TitanJsonSerializer.DeserializeObjectAsync<StaticGameData>((string) s, delegate (StaticGameData data) {
                        var gameData = data;
                        // StaticDataManager is initialised from the same data before Gamedata is
                        // replaced, so both hold the same settings by the time the callback runs.
                        Singleton<StaticDataManager>.instance.Init(gameData);
                        // Replacing Gamedata changes how every later PlayerResponse and
                        // leaderboard is converted.
                        Gamedata = GameData.Convert(gameData);
                        callback.SafeInvoke(result, Gamedata);
                    }, TypeNameHandling.Objects);
                } else {
                    // On failure the caller gets the previous Gamedata, which is the constructor's
                    // empty one if no load has succeeded.
                    callback.SafeInvoke(result, Gamedata);
                }
            }, null, HttpAdapter.RequestFlags.RegisterStaticDataHash);
    }

    /// <summary>
    /// Sends the amount and the converted currency to the mana-charge purchase endpoint; the
    /// server's updated player is cached and converted as in the other purchases.
    /// </summary>
    public void PurchaseManaCharges(int amount, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/manacharge"),
            new ManaChargeRequest(){ Amount = amount, Currency = currencyType.Convert() },
                    delegate(DownloadResult result, PlayerResponse player) {
                        _player = player;
                        callback.SafeInvoke(result, Gamedata.Convert(player));
                    });
    }

    /// <summary>
    /// Buys a bundle by id with the chosen currency; the reply follows the same cache-and-convert
    /// path.
    /// </summary>
    public void PurchaseBundle(int bundleId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/bundle"),
            new BuyBundleRequest(){ BundleId = bundleId, Currency = currencyType.Convert() },
            delegate(DownloadResult result, PlayerResponse player) {
                _player = player;
                callback.SafeInvoke(result, Gamedata.Convert(player));
            });
    }

    /// <summary>
    /// The product string goes out as the MysteryBoxId, and the currency goes in the CurrencyType
    /// field, a different field name from the other purchase requests.
    /// </summary>
    public void PurchaseAncientBox(string product, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(
                new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/mysterybox"),
                new BuyMysteryBoxRequest() { MysteryBoxId = product, CurrencyType = currencyType.Convert() },
                delegate (DownloadResult result, PlayerResponse player) {
                    _player = player;
                    callback.SafeInvoke(result, Gamedata.Convert(player));
                });
    }

    /// <summary>
    /// No currency is sent; the request carries only the ancient unit id.
    /// </summary>
    public void PurchaseAncientUpgrade(int ancientId, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(
                new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/upgradeancientunit"),
                new UpgradeAncientUnitRequest() { AncientUnitId = ancientId },
                delegate (DownloadResult result, PlayerResponse player) {
                    _player = player;
                    callback.SafeInvoke(result, Gamedata.Convert(player));
                });
    }

    /// <summary>
    /// Reports a video as seen, posting bundleId as the VideoId, and returns the updated player.
    /// </summary>
    public void WatchVideoBundle(int bundleId, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/videoad"),
            new VideoAdSeenRequest(){ VideoId = bundleId },
            delegate(DownloadResult result, PlayerResponse player) {
                _player = player;
                callback.SafeInvoke(result, Gamedata.Convert(player));
            });
    }

    /// <summary>
    /// Same shape as PurchaseManaCharges but aimed at the power-charge endpoint with a
    /// PowerChargeRequest.
    /// </summary>
    public void PurchasePowerCharges(int amount, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/powercharge"),
            new PowerChargeRequest(){ Amount = amount, Currency = currencyType.Convert() },
                    delegate(DownloadResult result, PlayerResponse player) {
                        _player = player;
                        callback.SafeInvoke(result, Gamedata.Convert(player));
                    });
    }

    /// <summary>
    /// Reuses TitanRequest with only TitanType set, leaving Currency at its default.
    /// </summary>
    public void SelectTitan(int titanId, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/titan/select"),
                                   new TitanRequest{ TitanType = titanId }, delegate(DownloadResult result, PlayerResponse player) {
                                           _player = player;
                                           callback.SafeInvoke(result, Gamedata.Convert(player));
                                       });
    }

    /// <summary>
    /// Turns a list of choices into a dictionary keyed by position. A null list throws at Count
    /// before any request is made.
    /// </summary>
    public void SelectSkills(int titanId, List<int> skillSelections, Action<DownloadResult, LocalPlayer> callback = null) {
        var skillTree = new Dictionary<int, SelectedSkill>(skillSelections.Count);
        for (var i = 0; i < skillSelections.Count; i++) {
            // Each key is the list index and each value is the choice plus one, cast to
            // SelectedSkill. For [0, 2] the tree is {0: (SelectedSkill)1, 1: (SelectedSkill)3}.
            skillTree.Add(i, (SelectedSkill) (skillSelections[i] + 1));
        }
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/skills" ),
                                                       new SkillsRequest{ SkillTree = skillTree, TitanType = titanId }, delegate(DownloadResult result, PlayerResponse player) {
                                                           _player = player;
                                                           callback.SafeInvoke(result, Gamedata.Convert(player));
                                                       });
    }

    /// <summary>
    /// The request carries the titan id and a skin id combined from the titan and skin ids by
    /// TitanExtensions.CombinedSkinId, the same combination PurchaseOutfit and SelectOutfits use.
    /// </summary>
    public void PurchaseIsland(int titanId, int skinId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/titan/UnlockIslandMastery"),
                                           new UnlockIslandMasteryRequest{ TitanId = titanId, SkinId = TitanExtensions.CombinedSkinId(titanId, skinId) }, delegate(DownloadResult result, PlayerResponse player) {
                                                   _player = player;
                                                   callback.SafeInvoke(result, Gamedata.Convert(player));
                                               });
    }

    /// <summary>
    /// The request takes lists, so each set is copied into a list sized to match. The order of ids
    /// is whatever the set enumerates, and duplicates cannot occur.
    /// </summary>
    public void DeSelectUnitsAndSpells(int titanId, HashSet<int> unitDeselections, HashSet<int> spellDeselections, Action<DownloadResult, LocalPlayer> callback = null) {
        var unitIds = new List<int>(unitDeselections.Count);
        foreach (var unitId in unitDeselections) {
            unitIds.Add(unitId);
        }
        var spellIds = new List<int>(spellDeselections.Count);
        foreach (var spellId in spellDeselections) {
            spellIds.Add(spellId);
        }
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/titan/deselectunitsandspells"),
                                   new DeselectUnitsAndSpellsRequest { TitanType = titanId, UnitsToDeselect = unitIds, SpellsToDeselect = spellIds }, delegate(DownloadResult result, PlayerResponse player) {
                                           _player = player;
                                           callback.SafeInvoke(result, Gamedata.Convert(player));
                                       });
    }

    /// <summary>
    /// Sends the titan id, the combined skin id and the converted currency to the skin purchase
    /// endpoint.
    /// </summary>
    public void PurchaseOutfit(int titanId, int skinId, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/skin"),
                                                       new TitanSkinRequest{ TitanType = titanId, Skin = TitanExtensions.CombinedSkinId(titanId, skinId), Currency = currencyType.Convert() }, delegate(DownloadResult result, PlayerResponse player) {
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// Builds a new map with the same titan keys, where each value is the skin id combined with its
    /// titan key. A titan 3 with outfit 1 becomes key 3 with CombinedSkinId(3, 1). A null map
    /// throws before any request.
    /// </summary>
    public void SelectOutfits(Dictionary<int,int> selectedOutfits, Action<DownloadResult, LocalPlayer> callback = null) {
        var skins = new Dictionary<int, int>(selectedOutfits.Count);
        foreach (var titanSkin in selectedOutfits) {
            skins.Add(titanSkin.Key, TitanExtensions.CombinedSkinId(titanSkin.Key, titanSkin.Value));
        }
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/titan/skins"),
                                                       new UpdateSkinsRequest{ TitansSelectedSkin = skins }, delegate(DownloadResult result, PlayerResponse player) {
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// A negative id is sent as null, so -1 starts a match with no ancient unit, while 0 and above
    /// are sent as they are.
    /// </summary>
    public void StartMatch(int AncientUnitId, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/game/start"),
                                                       new StartCoreGameRequest{ AncientUnit = AncientUnitId < 0 ? (int?)null : AncientUnitId }, delegate(DownloadResult result, PlayerResponse player) {
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                       });
    }

    /// <summary>
    /// Posts the match id with the local and remote player reports, as PlayersReport and
    /// OpponentsReport, and returns the updated player.
    /// </summary>
    public void FinishMatch(Guid MatchId, CoreGamePlayerReport local, CoreGamePlayerReport remote, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/game/finish"),
                                   new FinishCoreGameRequest{ GameId = MatchId, PlayersReport = local, OpponentsReport = remote }, delegate(DownloadResult result, PlayerResponse player){
                                               _player = player;
                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                           });
    }

    /// <summary>
    /// Claims a one-time reward identified by the code string.
    /// </summary>
    public void ClaimOneTime(string code, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/ClaimOneTimeClaimable"),
                                                       new OneTimeClaimableRequest{ OneTimeClaimableType = code }, delegate(DownloadResult result, PlayerResponse player){
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// The flag tells the server whether a video was watched for the daily challenge reward.
    /// </summary>
    public void ClaimDailyChallengeReward(bool withVideo, Action<DownloadResult, LocalPlayer> callback = null)
    {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/dailychallengereward"),
            new ClaimDailyChallengeRewardRequest { VideoWatched = withVideo }, delegate(DownloadResult result, PlayerResponse player) {
                _player = player;
                callback.SafeInvoke(result, Gamedata.Convert(player));
            });
    }

    /// <summary>
    /// Asks the server to double the rewards of the given game and returns the player after the
    /// change.
    /// </summary>
    public void DoubleUpGameOver(Guid gameID, Action<DownloadResult, LocalPlayer> callback = null)
    {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/game/doubleuprewards"),
                                          new DoubleUpRewardsRequest { GameId = gameID }, delegate (DownloadResult result, PlayerResponse player) {
                                                  _player = player;
                                                  callback.SafeInvoke(result, Gamedata.Convert(player));
                                              });
    }

    /// <summary>
    /// Records a shown tip by its string and returns the updated player.
    /// </summary>
    public void AddSeenTip(string tip, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/tipshown"),
                                   new TipShownRequest{ Tip = tip }, delegate(DownloadResult result, PlayerResponse player) {
                                           _player = player;
                                           callback.SafeInvoke(result, Gamedata.Convert(player));
                                       });
    }

    /// <summary>
    /// Sends the list of friend ids as given; the reply is cached and converted like the other
    /// player calls.
    /// </summary>
    public void UpdateFacebookFriends(List<string> facebookFriendIds, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/facebookfriends"),
                                                       new UpdateFacebookFriendsRequest{ FacebookIds = facebookFriendIds }, delegate(DownloadResult result, PlayerResponse player){
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// Posts the new display name and returns the updated player.
    /// </summary>
    public void UpdateName(string name, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/name"),
                                                       new UpdateNameRequest{ Name = name }, delegate(DownloadResult result, PlayerResponse player){
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// Both the currency and the upgrade enum go through Convert into the request's own types
    /// before sending.
    /// </summary>
    public void Upgrade(GameCurrencyConstants currencyType, UpgradeablesConstants upgrade, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/upgrade"),
                                                       new UpgradeRequest{ Currency = currencyType.Convert(), Upgrade = upgrade.Convert() }, delegate(DownloadResult result, PlayerResponse player){
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// Sends the store purchase token with the item manager token for server-side checking, with
    /// IgnoreStaticDataHash set like the leaderboard and product calls.
    /// </summary>
    public void ValidateIAP(string purchaseToken, string itemManagerToken, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/purchase/in-app"),
                                  new InAppPurchaseRequest {PurchaseToken = purchaseToken, ItemManagerToken = itemManagerToken}, 
                                  delegate (DownloadResult result, PlayerResponse player)
                                  {
                                      _player = player;
                                      callback.SafeInvoke(result, Gamedata.Convert(player));
                                  }, HttpAdapter.RequestFlags.IgnoreStaticDataHash);
    }

    /// <summary>
    /// The handler always gets an error value: a non-null adapter error is mapped with
    /// SeltalioAuthError(), and a null one becomes SeltalioAuthError.Unknown, even on success.
    /// Handlers should look at the bool first.
    /// </summary>
    public void Authenticate( Action<bool, SeltalioAuthError> handler ) {
        adapter.Authenticate( (success, error) => handler.SafeInvoke( success, error != null ? error.SeltalioAuthError() : SeltalioAuthError.Unknown ) );
    }

    /// <summary>
    /// Passed straight to the adapter's DetatchFacebook; nothing here touches _player.
    /// </summary>
    public void DetachFacebook(Action callback) {
        adapter.DetatchFacebook(callback);
    }

    /// <summary>
    /// Posts to an admin endpoint to add gold, then caches and converts the returned player.
    /// </summary>
    public void AddCheatGold(int amount, Action<DownloadResult, LocalPlayer> callback = null) {
        var request = new AddGoldRequest { Amount = amount };
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/admin/gold"),
                                   request, delegate(DownloadResult result, PlayerResponse player) {
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// Posts the experience amount to the admin endpoint; the reply goes through the usual
    /// cache-and-convert path.
    /// </summary>
    public void AddCheatExperience(int experienceAmount, Action<DownloadResult, LocalPlayer> callback = null) {
        var request = new AddExperienceRequest { Amount = experienceAmount };
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/admin/experience"),
                                   request, delegate(DownloadResult result, PlayerResponse player) {
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// Sends no request. The callback gets Success and the cached _player converted again, so the
    /// player is unchanged.
    /// </summary>
    public void AddCheatBattlePoints(int amount, Action<DownloadResult, LocalPlayer> callback = null) {
        callback.SafeInvoke(DownloadResult.Success, Gamedata.Convert(_player));
    }

    /// <summary>
    /// Posts to the admin endpoint for skin tokens; the returned player is cached and converted.
    /// </summary>
    public void AddCheatSkinTokens(int amount, Action<DownloadResult, LocalPlayer> callback = null) {
        var request = new AddSkinTokenRequest { Amount = amount };
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/admin/skintoken"),
                                   request, delegate(DownloadResult result, PlayerResponse player) {
                                                               _player = player;
                                                               callback.SafeInvoke(result, Gamedata.Convert(player));
                                                           });
    }

    /// <summary>
    /// The consumable enum is converted to the request's type. The callback converts _player, which
    /// at that moment is the response just assigned.
    /// </summary>
    public void ConsumableUsed(ConsumableConstants consumable, Action<DownloadResult, LocalPlayer> callback = null) {
        var request = new UseConsumableRequest { ConsumableType = consumable.Convert() };
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/game/useconsumable"),
                                  request, delegate(DownloadResult result, PlayerResponse player) {
                                                               _player = player;
                                    callback.SafeInvoke(result, Gamedata.Convert(_player));
                                                           });
    }

    /// <summary>
    /// Like AddCheatBattlePoints, this reports Success with the cached player and contacts no
    /// server.
    /// </summary>
    public void AddCheatExperienceBooster(int amount, Action<DownloadResult, LocalPlayer> callback = null) {
        callback.SafeInvoke(DownloadResult.Success, Gamedata.Convert(_player));
    }

    /// <summary>
    /// Also answered locally with Success and the reconverted cached player.
    /// </summary>
    public void AddCheatBattlePointBooster(int amount, Action<DownloadResult, LocalPlayer> callback = null) {
        callback.SafeInvoke(DownloadResult.Success, Gamedata.Convert(_player));
    }

    /// <summary>
    /// The body is an empty object; the request carries nothing but the endpoint itself.
    /// </summary>
    public void SetTutorial(int step, Action<DownloadResult, LocalPlayer> callback = null) {
        adapter.CreateAuthedPost(new Uri(Globals.serverSettings.SERVER_URL + "api/player/skiptutorial"),
                                   new object(), delegate(DownloadResult result, PlayerResponse player) {
                                           _player = player;
                                           callback.SafeInvoke(result, Gamedata.Convert(_player));
                                       });
    }

    /// <summary>
    /// Authenticated GET with no query parameters. The response is converted by the current
    /// Gamedata into a LeaderBoard, and _player is not touched.
    /// </summary>
    public void GetGlobalLeaderBoard(Action<DownloadResult, LeaderBoard> callback = null) {
        adapter.CreateAuthedGet(
                new Uri(Globals.serverSettings.SERVER_URL + "api/leaderboard/worldwide" ),
                    delegate(DownloadResult result, LeaderboardResponse leaderboard) {
                        callback.SafeInvoke(result, Gamedata.Convert(leaderboard));
                    }, null, HttpAdapter.RequestFlags.IgnoreStaticDataHash);
    }

    /// <summary>
    /// Same as the global board but with a single "country" query parameter, so the dictionary is
    /// sized for one entry.
    /// </summary>
    public void GetCountryLeaderBoard(string country, Action<DownloadResult, LeaderBoard> callback = null) {
        var parameters = new Dictionary<string, string>(1);
        parameters["country"] = country;
        adapter.CreateAuthedGet(
                new Uri(Globals.serverSettings.SERVER_URL + "api/leaderboard/local"), 
                    delegate(DownloadResult result, LeaderboardResponse leaderboard) {
                        callback.SafeInvoke(result, Gamedata.Convert(leaderboard));
                    }, parameters, HttpAdapter.RequestFlags.IgnoreStaticDataHash);
    }

    /// <summary>
    /// Fetches store products from the item manager URL rather than SERVER_URL. The callback goes
    /// straight to CreateGet, which delivers the typed list.
    /// </summary>
    public void RequestIAPProducts(string deviceId, Action<DownloadResult,List<Product>> callback) {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The device id is added as a parameter only when it is present, so an empty or null id
        // sends no device_id at all.
        if (!string.IsNullOrEmpty(deviceId)) {
            parameters.Add("device_id", deviceId);
        }
        // When no item manager URL is set, no request is made, and the callback gets Success with
        // an empty list right away.
        if (!string.IsNullOrEmpty(Globals.serverSettings.ITEMMANAGER_URL_DEFAULT)) {
            adapter.CreateGet(new Uri(Globals.serverSettings.ITEMMANAGER_URL_DEFAULT), callback, parameters, HttpAdapter.RequestFlags.IgnoreStaticDataHash);
        } else {
            callback.SafeInvoke(DownloadResult.Success, new List<Product>());
        }
    }

    /// <summary>
    /// Each call builds a new subscription server on the mass-push URL, sharing this adapter's Auth
    /// so it uses the same credentials.
    /// </summary>
    public INotificationSubscriptionServer GetNotificationSubscriptionServer() {
        return new NotificationSubscriptionServer(new Uri(Globals.serverSettings.MASS_PUSH_NOTIFICATIONS_URL_DEFAULT), adapter.Auth);
    }
}
