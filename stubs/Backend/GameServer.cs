// Stand-in for the game's HTTP server: one player kept in memory, answered at 127.0.0.1 over the
// paths ServerAdapter and HttpAdapter call. The rules are the game's own offline server's: each call
// is handed to a DefaultServer (src/DefaultServer*.cs) on this process's own headless engine, and its
// player, as the PlayerResponse it keeps, is the answer; so a purchase takes its price from the
// wallet, a selection is stored, a match's start and finish are recorded, exactly as offline. Besides:
// api/login gives a session (Bearer token) that the other api/ calls need (else 401); api/settings/client
// serves src/Resources/Core/Static Data/titan_static_data.json with its hash in X-Static-Data-Hash, and
// a call that sends another hash gets 426; leaderboards list the player; the item manager's product
// list (the game's own, Resources/Core/Static Data/store_items.json), the purchase check (it refuses
// every receipt, as no store here issues one, so api/purchase/in-app pays nothing) and push
// subscriptions (accepted) are served under itemmanager/, purchasevalidation/ and masspush/; the root
// answers the ping check. A refused call answers 400 (402 for too little currency), an unknown path
// 404. Date is the offline server's clock: this machine's at the start, then a frame for each call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Seltalio.Titan.Service.DTO.Admin;
using Seltalio.Titan.Service.DTO.Common;
using Seltalio.Titan.Service.DTO.CoreGame;
using Seltalio.Titan.Service.DTO.Login;
using Seltalio.Titan.Service.DTO.Player;
using Seltalio.Titan.Service.DTO.Purchase;
using Seltalio.Titan.Service.DTO.Titan;
using UnityEngine.Headless;
using Answer = System.Action<DownloadResult, LocalPlayer>;

namespace Backend {
    public class GameServer {
        readonly HttpListener _listener = new HttpListener();
        readonly DefaultServer _game = new DefaultServer();
        readonly HashSet<string> _sessions = new HashSet<string>();
        readonly Dictionary<string, Action<string, Answer>> _calls;
        readonly string _staticData, _staticDataHash, _products;

        public GameServer(int port, string dataDir) {
            Engine.Reset(dataDir);
            _products = File.ReadAllText(new Uri(Globals.serverSettings.ITEMMANAGER_URL_DEFAULT).LocalPath);
            Wait(done => OnlineSettingsValues.instance.Init(done));
            _game.GetGameSettings();
            _staticData = UnityEngine.Resources.Load<UnityEngine.TextAsset>(StaticDataManager.textAssetPath).text;
            _staticDataHash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(_staticData)), 0, 8).ToLowerInvariant();
            _calls = new Dictionary<string, Action<string, Answer>>(StringComparer.OrdinalIgnoreCase) {
                { "api/player/info", (body, done) => _game.GetPlayerInfo(done) },
                { "api/purchase/titan", With<TitanRequest>((r, done) => _game.PurchaseTitan(r.TitanType, Currency(r.Currency), done)) },
                { "api/purchase/manacharge", With<ManaChargeRequest>((r, done) => _game.PurchaseManaCharges(r.Amount, Currency(r.Currency), done)) },
                { "api/purchase/powercharge", With<PowerChargeRequest>((r, done) => _game.PurchasePowerCharges(r.Amount, Currency(r.Currency), done)) },
                { "api/purchase/bundle", With<BuyBundleRequest>((r, done) => _game.PurchaseBundle(r.BundleId, Currency(r.Currency), done)) },
                { "api/purchase/mysterybox", With<BuyMysteryBoxRequest>((r, done) => _game.PurchaseAncientBox(r.MysteryBoxId, Currency(r.CurrencyType), done)) },
                { "api/purchase/upgradeancientunit", With<UpgradeAncientUnitRequest>((r, done) => _game.PurchaseAncientUpgrade(r.AncientUnitId, done)) },
                { "api/purchase/skin", With<TitanSkinRequest>((r, done) => _game.PurchaseOutfit(r.TitanType, Skin(r.TitanType, r.Skin), Currency(r.Currency), done)) },
                { "api/purchase/upgrade", With<UpgradeRequest>((r, done) => _game.Upgrade(Currency(r.Currency), r.Upgrade.Convert(), done)) },
                // Pays only for a purchase token that the purchase check issued, and it issues none.
                { "api/purchase/in-app", (body, done) => done(DownloadResult.Failure, null) },
                { "api/player/videoad", With<VideoAdSeenRequest>((r, done) => _game.WatchVideoBundle(r.VideoId, done)) },
                { "api/titan/select", With<TitanRequest>((r, done) => _game.SelectTitan(r.TitanType, done)) },
                { "api/player/skills", With<SkillsRequest>((r, done) => _game.SelectSkills(r.TitanType, r.SkillTree.OrderBy(p => p.Key).Select(p => (int)p.Value - 1).ToList(), done)) },
                // Island mastery is paid in tokens; the request names no currency.
                { "api/titan/UnlockIslandMastery", With<UnlockIslandMasteryRequest>((r, done) => _game.PurchaseIsland(r.TitanId, Skin(r.TitanId, r.SkinId), GameCurrencyConstants.Token, done)) },
                { "api/titan/deselectunitsandspells", With<DeselectUnitsAndSpellsRequest>((r, done) => _game.DeSelectUnitsAndSpells(r.TitanType, new HashSet<int>(r.UnitsToDeselect), new HashSet<int>(r.SpellsToDeselect), done)) },
                { "api/titan/skins", With<UpdateSkinsRequest>((r, done) => _game.SelectOutfits(r.TitansSelectedSkin.ToDictionary(p => p.Key, p => Skin(p.Key, p.Value)), done)) },
                { "api/game/start", With<StartCoreGameRequest>((r, done) => _game.StartMatch(r.AncientUnit ?? -1, done)) },
                { "api/game/finish", With<FinishCoreGameRequest>((r, done) => _game.FinishMatch(r.GameId, r.PlayersReport, r.OpponentsReport, done)) },
                { "api/game/doubleuprewards", With<DoubleUpRewardsRequest>((r, done) => _game.DoubleUpGameOver(r.GameId, done)) },
                { "api/game/useconsumable", With<UseConsumableRequest>((r, done) => _game.ConsumableUsed(LocalPlayer.ConsumableTypes.First(c => c.Convert() == r.ConsumableType), done)) },
                { "api/player/ClaimOneTimeClaimable", With<OneTimeClaimableRequest>((r, done) => _game.ClaimOneTime(r.OneTimeClaimableType, done)) },
                { "api/player/dailychallengereward", With<ClaimDailyChallengeRewardRequest>((r, done) => _game.ClaimDailyChallengeReward(r.VideoWatched, done)) },
                { "api/player/tipshown", With<TipShownRequest>((r, done) => _game.AddSeenTip(r.Tip, done)) },
                { "api/player/facebookfriends", With<UpdateFacebookFriendsRequest>((r, done) => _game.UpdateFacebookFriends(r.FacebookIds.ToList(), done)) },
                { "api/player/name", With<UpdateNameRequest>((r, done) => _game.UpdateName(r.Name, done)) },
                // Skipping the tutorial takes the player to its end.
                { "api/player/skiptutorial", (body, done) => _game.SetTutorial(_game.Gamedata.WinsNeededToCompleteTutorial, done) },
                { "api/admin/gold", With<AddGoldRequest>((r, done) => _game.AddCheatGold(r.Amount, done)) },
                { "api/admin/experience", With<AddExperienceRequest>((r, done) => _game.AddCheatExperience(r.Amount, done)) },
                { "api/admin/skintoken", With<AddSkinTokenRequest>((r, done) => _game.AddCheatSkinTokens(r.Amount, done)) }
            };
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Console.WriteLine("[backend] listening on http://127.0.0.1:" + port + "/");
        }

        /// <summary>Answers one request after another until the process is stopped.</summary>
        public void Run() {
            while (_listener.IsListening) {
                HttpListenerContext context = _listener.GetContext();
                string path = context.Request.Url.AbsolutePath.Trim('/');
                try {
                    Handle(context, path, new StreamReader(context.Request.InputStream).ReadToEnd());
                } catch (Exception e) {
                    Console.WriteLine("[backend] " + path + ": " + e);
                    Reply(context, 500, null);
                }
            }
        }

        void Handle(HttpListenerContext context, string path, string body) {
            Action<string, Answer> call;
            switch (path.ToLowerInvariant()) {
                case "api/settings/client":
                    context.Response.Headers[HttpAdapter.StaticDataHashHeader] = _staticDataHash;
                    Reply(context, 200, _staticData);
                    return;
                case "api/login":
                    string token = Guid.NewGuid().ToString("N");
                    _sessions.Add(token);
                    Reply(context, 200, JsonConvert.SerializeObject(new LoginResponse { Token = token }));
                    return;
                case "itemmanager/storeitems":
                    Reply(context, 200, _products);
                    return;
                case "purchasevalidation":
                    // The store's validation service: no store on this machine issues a receipt.
                    Reply(context, 200, JsonConvert.SerializeObject(new { valid = false }));
                    return;
                case "masspush":
                case "":
                    Reply(context, 200, "{}");
                    return;
            }
            string auth = context.Request.Headers["Authorization"] ?? "";
            string hash = context.Request.Headers[HttpAdapter.StaticDataHashHeader];
            if (!auth.StartsWith("Bearer ") || !_sessions.Contains(auth.Substring(7))) {
                Reply(context, 401, null);
            } else if (hash != null && hash != _staticDataHash) {
                Reply(context, 426, null);
            } else if (path.Equals("api/player/ai", StringComparison.OrdinalIgnoreCase)) {
                AI ai = null;
                _game.GetAiInfo((result, answer) => ai = answer);
                Step(() => ai != null);
                Reply(context, 200, JsonConvert.SerializeObject(new FakePlayerResponse { Name = ai.Name, Country = ai.Country, Rating = ai.MatchmakingRating }));
            } else if (path.StartsWith("api/leaderboard/", StringComparison.OrdinalIgnoreCase)) {
                Reply(context, 200, JsonConvert.SerializeObject(Leaderboard(path.EndsWith("/local") ? context.Request.QueryString["country"] ?? "" : null)));
            } else if (_calls.TryGetValue(path, out call)) {
                DownloadResult done = null;
                call(body, (result, player) => done = result);
                Step(() => done != null);
                Reply(context, done == DownloadResult.Success ? 200 : done == DownloadResult.NotEnoughCurrency ? 402 : 400, done == DownloadResult.Success ? _game.LastAnswer : null);
            } else {
                Reply(context, 404, null);
            }
        }

        /// <summary>The player alone on the board: worldwide, and in their own country.</summary>
        LeaderboardResponse Leaderboard(string country) {
            if (_game.LastAnswer == null) Wait(done => _game.GetPlayerInfo((result, player) => done(result)));
            PlayerResponse player = JsonConvert.DeserializeObject<PlayerResponse>(_game.LastAnswer);
            LeaderboardPlayerResponse me = new LeaderboardPlayerResponse {
                Name = player.Name, Country = player.Country, RatingPoints = player.Rating,
                Experience = player.Experience, ParagonExperience = player.ParagonExperience, Rank = 0
            };
            return new LeaderboardResponse {
                Player = me,
                Leaderboard = country == null || country == player.Country ? new List<LeaderboardPlayerResponse> { me } : new List<LeaderboardPlayerResponse>()
            };
        }

        void Reply(HttpListenerContext context, int status, string body) {
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            response.Headers["Date"] = _game.ServerTime.ToUniversalTime().ToString("r", CultureInfo.InvariantCulture);
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
            Console.WriteLine("[backend] " + context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + status);
        }

        static Action<string, Answer> With<T>(Action<T, Answer> call) {
            return (body, done) => call(JsonConvert.DeserializeObject<T>(body), done);
        }

        static GameCurrencyConstants Currency(CurrencyType currency) {
            return LocalPlayer.GameCurrencyTypes.First(c => c.Convert() == currency);
        }

        /// <summary>The skin's index from its combined id.</summary>
        static int Skin(int titanId, int combinedSkinId) {
            return combinedSkinId - TitanExtensions.CombinedSkinId(titanId, 0);
        }

        /// <summary>Runs the engine until the offline server has answered (it answers a frame later).</summary>
        static void Step(Func<bool> answered) {
            for (int i = 0; i < 300 && !answered(); i++) Engine.Step();
        }

        static void Wait(Action<Action<DownloadResult>> call) {
            DownloadResult done = null;
            call(result => done = result);
            Step(() => done != null);
        }
    }
}
