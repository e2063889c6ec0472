// The online path: the Player started with --server against the backend stand-in (stubs/Backend,
// its own process on a free loopback port) or an address where nothing answers, and HttpAdapter's
// rules against a scripted answerer on loopback.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Player;
using Seltalio.Titan.Service.DTO.Common;
using Seltalio.Titan.Service.DTO.Login;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Game.Tests {
    public class OnlineTests {
        static int FreePort() {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Steps the engine until the callback has answered (the network answers in wall time).</summary>
        static DownloadResult Call(Action<Action<DownloadResult>> call) {
            DownloadResult result = null;
            call(r => result = r);
            Stopwatch clock = Stopwatch.StartNew();
            while (result == null && clock.Elapsed.TotalSeconds < 20) {
                Engine.Step();
                Thread.Sleep(1);
            }
            Assert.NotNull(result);
            return result;
        }

        /// <summary>The backend stand-in, run from the test's output as its own process (its engine is
        /// not the game's), serving the player of that data folder.</summary>
        sealed class Backend : IDisposable {
            readonly Process _process;
            public readonly string Url;

            public Backend(string dataDir) {
                int port = FreePort();
                Url = "http://127.0.0.1:" + port + "/";
                string dll = Path.Combine(AppContext.BaseDirectory, "Backend.dll");
                _process = new Process { StartInfo = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + dll + "\" " + port + " --data \"" + dataDir + "\"") { RedirectStandardOutput = true, UseShellExecute = false } };
                ManualResetEventSlim listening = new ManualResetEventSlim();
                _process.OutputDataReceived += (sender, line) => { if (line.Data != null && line.Data.Contains("listening")) listening.Set(); };
                _process.Start();
                _process.BeginOutputReadLine();
                Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "the backend did not start");
            }

            /// <summary>A client of the backend apart from the game, with a session of its own.</summary>
            HttpClient Client() {
                HttpClient client = new HttpClient();
                string login = client.PostAsync(Url + "api/login", new StringContent("{}")).Result.Content.ReadAsStringAsync().Result;
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + JsonConvert.DeserializeObject<LoginResponse>(login).Token);
                return client;
            }

            /// <summary>The backend's own record of the player.</summary>
            public PlayerResponse Player() {
                using (HttpClient client = Client()) return JsonConvert.DeserializeObject<PlayerResponse>(client.GetStringAsync(Url + "api/player/info").Result);
            }

            public HttpResponseMessage Post(string path, object body) {
                using (HttpClient client = Client()) return client.PostAsync(Url + path, new StringContent(JsonConvert.SerializeObject(body))).Result;
            }

            public void Dispose() {
                if (!_process.HasExited) _process.Kill();
                _process.WaitForExit();
            }
        }

        const string Box = "UIController/popupsHolder/ShopPopup/_shopMiscContainer/_miscListView/rootPanel/AncientBoxCellMisc/Price1";

        /// <summary>The README's done-when: the backend serves the README's player past the tutorial
        /// (given 2000 gold); the Player started online reaches the menu with it, a box bought in the
        /// shop takes its 1000 gold from the backend's wallet, and once the backend is stopped the
        /// next purchase shows the connection error.</summary>
        [Fact]
        public void TheOnlineStartReachesTheMenuWithTheBackendsPlayerWhosePurchasesReachTheBackend() {
            string dir = GameRun.TutorialDonePlayer(save => {
                save["Name"] = "Online";
                save["Wallet"]["Gold"] = 2000;
            });
            using (Backend backend = new Backend(dir)) {
                try {
                    HeadlessPlayer.UseServer(backend.Url);
                    HeadlessPlayer player = GameRun.Start(GameRun.NewDataFolder(), 10f);
                    string menu = GameRun.Screen(player);
                    Assert.Contains("FrontScreen/_nameLabel \"Online\"", menu);
                    Assert.Contains("FrontScreen/_goldLabel \"2000\"", menu);
                    Assert.Contains("FrontScreen/_playButton [tap]", menu);
                    Assert.IsType<ServerAdapter>(GameManager.instance.Server);
                    GameRun.Tap(player, 1f, "UpgradesClaimPopup/hideObject", "NotificationsPopup/hideObject", "_shopButton", Box, "ConfirmPurchasePopup/yesObject");
                    Assert.Equal(1000, backend.Player().Wallet[CurrencyType.Gold]);
                    // No store issues a receipt here: a made-up one is refused, and a made-up token pays nothing.
                    Assert.Contains("\"valid\":false", backend.Post("purchasevalidation", new { product_id = "cointier1", receipt = "made-up" }).Content.ReadAsStringAsync().Result);
                    Assert.Equal(HttpStatusCode.BadRequest, backend.Post("api/purchase/in-app", new { PurchaseToken = "made-up", ItemManagerToken = "storeitem-cointier1" }).StatusCode);
                    Assert.Equal(1000, backend.Player().Wallet[CurrencyType.Gold]);
                    backend.Dispose();
                    GameRun.Tap(player, 1f, "_tapArea", "_tapArea", Box, "ConfirmPurchasePopup/yesObject");
                    string screen = GameRun.Screen(player);
                    Assert.Contains("ErrorPopup/titleLabel \"No connection\"", screen);
                    Assert.Contains("ErrorPopup/hideLabel \"OK\"", screen);
                } finally {
                    Globals.serverState = Globals.ServerState.OFFLINE;
                }
            }
        }

        [Fact]
        public void AnUnreachableServerCannotBeConnectedToAndTheStartOffersToRetry() {
            try {
                HeadlessPlayer.UseServer("http://127.0.0.1:" + FreePort() + "/");
                HeadlessPlayer player = GameRun.Start(GameRun.NewDataFolder(), 5f);
                string screen = GameRun.Screen(player);
                Assert.Contains("ErrorPopup/titleLabel \"No connection\"", screen);
                Assert.Contains("ErrorPopup/hideLabel \"Retry\"", screen);
                DownloadResult result = Call(GameManager.instance.LoadGameSettings);
                Assert.Equal(DownloadResult.CouldNotConnect, result);
                Assert.Equal(0, result.ErrorCode);
            } finally {
                Globals.serverState = Globals.ServerState.OFFLINE;
            }
        }

        /// <summary>
        /// Answers each request on loopback by its path: "settings" gives the static data with hash
        /// "abc"; a number gives that status, with {"ErrorCode": code} when the query names a code.
        /// Keeps the headers of each request.
        /// </summary>
        sealed class Answerer : IDisposable {
            readonly HttpListener _listener = new HttpListener();
            public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";
            public readonly List<NameValueCollection> Requests = new List<NameValueCollection>();

            public Answerer() {
                _listener.Prefixes.Add(Url);
                _listener.Start();
                Task.Run(() => {
                    while (true) {
                        HttpListenerContext context;
                        try { context = _listener.GetContext(); } catch (Exception) { return; }
                        lock (Requests) Requests.Add(context.Request.Headers);
                        string path = context.Request.Url.AbsolutePath.Trim('/');
                        string code = context.Request.QueryString["code"];
                        string body = path == "settings" ? "static data" : code != null ? "{\"ErrorCode\":" + code + "}" : "";
                        if (path == "settings") context.Response.Headers[HttpAdapter.StaticDataHashHeader] = "abc";
                        context.Response.StatusCode = path == "settings" ? 200 : int.Parse(path);
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
            }

            public string LastHash() {
                lock (Requests) return Requests[Requests.Count - 1][HttpAdapter.StaticDataHashHeader];
            }

            public void Dispose() { _listener.Close(); }
        }

        /// <summary>An adapter beside a GameManager, as in the game (a failed request is logged with the
        /// player's details).</summary>
        static HttpAdapter Adapter() {
            Engine.Reset(null);
            new GameObject("GameManager").AddComponent<GameManager>();
            return new HttpAdapter();
        }

        static DownloadResult Get(HttpAdapter adapter, string url, HttpAdapter.RequestFlags flags = 0) {
            return Call(done => adapter.CreateAuthedGet<object>(new Uri(url), (r, body) => done(r), null, flags));
        }

        [Fact]
        public void TheStaticDataHashIsRegisteredFromItsAnswerAndSentUnlessIgnored() {
            using (Answerer server = new Answerer()) {
                HttpAdapter adapter = Adapter();
                Assert.Equal(DownloadResult.Success, Get(adapter, server.Url + "200"));
                Assert.Null(server.LastHash());
                // A plain answer carrying a hash registers nothing; the static data's answer does.
                object raw = null;
                Assert.Equal(DownloadResult.Success, Call(done => adapter.CreateGet<object>(new Uri(server.Url + "settings"), (r, body) => { raw = body; done(r); })));
                Assert.Equal(DownloadResult.Success, Get(adapter, server.Url + "200"));
                Assert.Null(server.LastHash());
                Assert.Equal(DownloadResult.Success, Call(done => adapter.CreateGet<object>(new Uri(server.Url + "settings"), (r, body) => { raw = body; done(r); }, null, HttpAdapter.RequestFlags.RegisterStaticDataHash)));
                Assert.Equal("static data", raw);
                Assert.Equal(DownloadResult.Success, Get(adapter, server.Url + "200"));
                Assert.Equal("abc", server.LastHash());
                Assert.Equal(DownloadResult.Success, Get(adapter, server.Url + "200", HttpAdapter.RequestFlags.IgnoreStaticDataHash));
                Assert.Null(server.LastHash());
                // A server whose static data has changed answers 426: the app is to be updated.
                Assert.Equal(DownloadResult.UpdateTheApp, Get(adapter, server.Url + "426"));
            }
        }

        [Fact]
        public void ErrorStatusesGiveTheResultKindsWithTheirCodes() {
            using (Answerer server = new Answerer()) {
                HttpAdapter adapter = Adapter();
                Action<DownloadResult, int, string> expect = (kind, code, path) => {
                    DownloadResult result = Get(adapter, server.Url + path);
                    Assert.Equal(kind, result);
                    Assert.Equal(code, result.ErrorCode);
                };
                expect(DownloadResult.Success, 0, "200");
                expect(DownloadResult.Failure, 400, "400");
                expect(DownloadResult.Failure, 6006, "400?code=6006");
                expect(DownloadResult.Failure, 500, "500");
                expect(DownloadResult.TimeOut, 408, "408");
                expect(DownloadResult.TimeOut, 504, "504");
                expect(DownloadResult.UpdateTheApp, 426, "426");
                expect(DownloadResult.ServerRunningOldVersion, 404, "404");
                // A failed request is logged as the analytics event "Error", which LIVE and STAGING send.
                List<string> logged = new List<string>();
                Action<string, string> listen = (kind, text) => logged.Add(text);
                UnityEngine.Debug.written += listen;
                try {
                    Globals.serverState = Globals.ServerState.STAGING;
                    expect(DownloadResult.Failure, 500, "500");
                } finally {
                    Globals.serverState = Globals.ServerState.OFFLINE;
                    UnityEngine.Debug.written -= listen;
                }
                Assert.Contains(logged, line => line.Contains("\"name\":\"Error\"") && line.Contains("\"URL\":\"GET " + server.Url + "500\"") && line.Contains("\"HTTPStatus\":\"500\""));
                // A copy of TestDownloadResult answers in place of the server.
                adapter.TestDownloadResult = DownloadResult.TimeOut;
                expect(DownloadResult.TimeOut, 0, "200");
            }
            Assert.Equal(DownloadResult.CouldNotConnect, Get(new HttpAdapter(), "http://127.0.0.1:" + FreePort() + "/200"));
        }
    }
}
