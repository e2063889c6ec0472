// After the match: the results screen with the rewards the offline server granted, the double-up,
// the daily challenge and the way back to the main menu, from the program's start; the lobby's tip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Game.Tests {
    public class AfterMatchTests {
        /// <summary>Runs until done, looking every quarter second.</summary>
        static bool RunUntil(Func<bool> done, float seconds) {
            for (float t = 0; t < seconds && !done(); t += 0.25f) Engine.Run(0.25f);
            return done();
        }

        static JObject Save(string dir) { return JObject.Parse(File.ReadAllText(Path.Combine(dir, "offline_player.json"))); }

        /// <summary>Play, select the ancient, and in the match drag each card in turn until the match
        /// ends: a unit card onto each lane (it goes to the first), the first lane moving on every
        /// round; a spell card, as the tutorial's hints say, onto the lane of the most enemies while
        /// it has any. The online settings offer the double-up.</summary>
        static HeadlessPlayer WinAMatch(string dir) {
            File.WriteAllText(Path.Combine(dir, "online_settings.json"), "{\"game_over_double_up\": 1}");
            HeadlessPlayer player = GameRun.Start(dir, 10f);
            player.Execute("tap _playButton");
            Engine.Run(2f);
            player.Execute("tap _selectButton");
            // Frame by frame, so the rounds start at the same moment of the match in every run.
            for (int frame = 0; frame < 900 && !(PlayerManager.instance != null && Singleton<GameSceneController>.instance.isInSession); frame++) Engine.Step();
            for (int round = 0; round < 60 && !Singleton<GameSceneController>.instance.isGameEnded; round++, Engine.Run(0.1f))
                for (int card = 0; card < 4; card++)
                    for (int lane = 0; lane < 3; lane++) {
                        int target = card < 2 ? (round + card + lane) % 3 : CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Enemy, 1);
                        if (card < 2 || Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, PlayerTargetType.Enemy, target).Count > 0)
                            player.Execute("drag Card" + card + " HotSpot" + target);
                    }
            Assert.Equal(PlayerManager.GetLocalPlayer().playerID, PlayerManager.GetWinnerID());
            return player;
        }

        [Fact]
        public void AWonMatchShowsTheGrantedRewardsDoublesTheRunesClaimsTheDailyChallengeOnceAndReturnsToTheMenu() {
            string dir = GameRun.TutorialDonePlayer();
            HeadlessPlayer player = WinAMatch(dir);

            // The count-ups end on what the server granted; then the video button is offered.
            Assert.True(RunUntil(() => GameRun.Screen(player).Contains("_doubleUpButton [tap]"), 30f));
            string screen = GameRun.Screen(player);
            JObject save = Save(dir);
            Assert.Contains("VictoryBanner/banner_state_Lbl \"Victory!\"", screen);
            Assert.Contains("_lblGoldEarnedValue \"" + ((int)save["Wallet"]["Gold"] - 1000) + "\"", screen);
            Assert.Contains("_lblMMREarnedValue \"" + save["Rating"] + "\"", screen);
            Assert.Contains("_lblTokenEarnedValue \"2\"", screen);
            Assert.True((int)save["Rating"] > 1000);

            // The video plays (the ad stand-in counts it as watched) and the runes are granted again.
            player.Execute("tap _doubleUpButton");
            Assert.True(RunUntil(() => GameRun.Screen(player).Contains("_lblTokenEarnedValue \"4\""), 5f));
            Assert.Equal(4, (int)Save(dir)["Wallet"]["Token"]);

            // The won match readied the daily challenge: claimed once, shown in the slide-in.
            Assert.True(RunUntil(() => GameRun.Screen(player).Contains("DailyChallengePopup/hideObject [tap]"), 30f));
            player.Execute("tap hideObject");
            Engine.Run(1f);
            screen = GameRun.Screen(player);
            Assert.Contains("Slidein_DailyChallenge/message \"You received 10 Runes\"", screen);
            Assert.DoesNotContain("DailyChallengePopup", screen);
            DownloadResult again = null;
            GameManager.instance.PlayerProfile.ClaimDailyChallengeReward(false, (r, p) => again = r);
            Assert.True(RunUntil(() => again != null, 1f));
            Assert.Equal(DownloadResult.Failure, again);
            Assert.Equal(1150, (int)Save(dir)["Wallet"]["Gold"]);

            // A tap fades out and the main menu shows the new gold.
            Engine.Run(3f);
            player.Execute("tap _closeScreenButton");
            Assert.True(RunUntil(() => GameRun.Screen(player).Contains("FrontScreen/_goldLabel \"1150\""), 10f));
            Assert.DoesNotContain("GameOverScreen", GameRun.Screen(player));
        }

        [Fact]
        public void TheLobbyTipPicksAPriorityByItsWeight() {
            GameRun.Start(GameRun.TutorialDonePlayer(), 8f);
            LocalPlayer model = GameManager.instance.PlayerProfile.Model;
            model.TipsSeen.Add("AncientUnitUnlock_3");
            int[] weights = GameManager.instance.GameData.AncientsUnits.Select(a => a.unitData.loadingPriority)
                .Concat(model.SelectedTitan.Titan.units.Select(u => u.loadingPriority)).Distinct().Select(p => (int)p).ToArray();
            Assert.True(weights.Length > 1);

            LobbyScreen lobby = new GameObject("Lobby").AddComponent<LobbyScreen>();
            MethodInfo tip = typeof(LobbyScreen).GetMethod("GetTipOrbData", BindingFlags.Instance | BindingFlags.NonPublic);
            Dictionary<int, int> units = weights.ToDictionary(w => w, w => 0);
            int done = 0, draws = 3000;
            Action<TipOrbData> count = t => { done++; if (t.UnitData != null) units[(int)t.UnitData.loadingPriority]++; };
            for (int i = 0; i < draws; i++) tip.Invoke(lobby, new object[] { count });
            Assert.True(RunUntil(() => done == draws, 10f));

            // About half the tips are units; among them each priority comes as often as its weight says.
            int all = units.Values.Sum();
            Assert.InRange(all, draws * 0.4, draws * 0.6);
            foreach (int w in weights) Assert.InRange((double)units[w] / all, (double)w / weights.Sum() - 0.05, (double)w / weights.Sum() + 0.05);
        }
    }
}
