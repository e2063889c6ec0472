// The static data and the player offline, through GameManager's start-up steps and the offline
// server, and the rules they rest on: the level maths, rewards on the player, server results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Game.Tests {
    public class OfflineServerTests {
        /// <summary>
        /// Each boot gets its own empty temp data folder, so no save or setting from another test
        /// reaches the offline server.
        /// </summary>
        static void NewDataFolder() {
            Engine.Reset(Path.Combine(Path.GetTempPath(), "offline-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>Runs a call until its callback has answered (the server answers a frame later).</summary>
        static DownloadResult Call(Action<Action<DownloadResult>> call) {
            // Null marks that no answer has come yet; each step runs one engine frame, and the
            // loop stops at the first answer or after 30 frames, when the NotNull assert fails
            // instead of the test hanging.
            DownloadResult result = null;
            call(r => result = r);
            for (int i = 0; result == null && i < 30; i++) Engine.Step();
            Assert.NotNull(result);
            return result;
        }

        /// <summary>
        /// Boots a GameManager on a fresh folder so that each test starts with a new offline
        /// profile.
        /// </summary>
        static GameManager Boot() {
            NewDataFolder();
            GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
            // The start-up steps run in sequence, each stepped until it answers Success before the
            // next begins; the user loaded last gives the profile the tests read.
            Assert.Equal(DownloadResult.Success, Call(gm.InitOnlineSettings));
            Assert.Equal(DownloadResult.Success, Call(gm.LoadGameSettings));
            Assert.Equal(DownloadResult.Success, Call(gm.Authenticate));
            Assert.Equal(DownloadResult.Success, Call(gm.LoadUser));
            return gm;
        }

        [Fact]
        public void ABundleTakesItsPriceAndTooLittleGoldChangesNothing() {
            GameManager gm = Boot();
            LocalPlayerManager profile = gm.PlayerProfile;
            // A new profile starts with the Knight and 1000 gold.
            Assert.Equal("Knight", profile.Model.SelectedTitan.Titan.titanData.referenceName);
            Assert.Equal(1000, profile.Model.currency[GameCurrencyConstants.Gold]);
            PurchasebleBundlePack mana = gm.GameData.ConsumableBundles.Find(b => b.BundleId == 1);
            PurchasebleBundlePack power = gm.GameData.ConsumableBundles.Find(b => b.BundleId == 2);

            // Both purchases go through the offline server; what the bundles hold stays pending
            // until AddAndClearReward puts it on the model.
            Assert.Equal(DownloadResult.Success, Call(done => profile.PurchaseBundle(mana, GameCurrencyConstants.Gold, (r, p) => done(r))));
            Assert.Equal(DownloadResult.Success, Call(done => profile.PurchaseBundle(power, GameCurrencyConstants.Gold, (r, p) => done(r))));
            profile.AddAndClearReward();
            // The two prices together come to 650 gold (1000 to 350), and the charges give 4 mana
            // and 3 power.
            Assert.Equal(350, profile.Model.currency[GameCurrencyConstants.Gold]);
            Assert.Equal(4, profile.Model.Consumables[ConsumableConstants.ManaCharge]);
            Assert.Equal(3, profile.Model.Consumables[ConsumableConstants.PowerCharge]);

            // A second power bundle costs more than the 350 left, so it fails with
            // NotEnoughCurrency, and loading the user again shows the server kept gold and power
            // as they were.
            Assert.Equal(DownloadResult.NotEnoughCurrency, Call(done => profile.PurchaseBundle(power, GameCurrencyConstants.Gold, (r, p) => done(r))));
            Assert.Equal(DownloadResult.Success, Call(gm.LoadUser));
            Assert.Equal(350, profile.Model.currency[GameCurrencyConstants.Gold]);
            Assert.Equal(3, profile.Model.Consumables[ConsumableConstants.PowerCharge]);
        }

        [Fact]
        public void LevelsFollowExperienceAcrossALevelBoundary() {
            // Level 1 starts at 100 xp, level 2 at 250 and level 3 at 500; Paragons is set as
            // well, with 1000.
            GameData data = new GameData {
                Levels = new List<LevelUpData> {
                    new LevelUpData { level = 0, experienceNeeded = 0 },
                    new LevelUpData { level = 1, experienceNeeded = 100 },
                    new LevelUpData { level = 2, experienceNeeded = 250 },
                    new LevelUpData { level = 3, experienceNeeded = 500 }
                },
                Paragons = new LevelUpData { experienceNeeded = 1000 }
            };
            // 150 xp lies between 100 and 250, so it is level 1.
            Assert.Equal(1, data.GetLevelFromXp(LocalPlayer.ExperienceType.Normal, 150).level);
            Dictionary<LocalPlayer.ExperienceType, LevelUpData> levels = new Dictionary<LocalPlayer.ExperienceType, LevelUpData> {
                { LocalPlayer.ExperienceType.Normal, data.GetLevelFromXp(LocalPlayer.ExperienceType.Normal, 150) },
                { LocalPlayer.ExperienceType.Paragon, data.GetLevelFromXp(LocalPlayer.ExperienceType.Paragon, 0) }
            };
            // 150 is a third into level 1 (100 to 250); 200 more crosses 250 and goes 100 of the
            // 250 of level 2.
            Vector2 bar = data.GenerateLevelUpProgressSequences(levels, new List<int> { 200 }).Single();
            // bar.x is the starting fraction (150 − 100) / 150 = 1/3; bar.y ends at 350, one whole
            // level passed plus (350 − 250) / 250 = 0.4, so 1.4.
            Assert.Equal(1f / 3f, bar.x, 3);
            Assert.Equal(1.4f, bar.y, 3);
            // The call updates the dictionary in place: Normal is now level 2, and its
            // experienceNeeded holds the player's total, 150 + 200 = 350.
            Assert.Equal(2, levels[LocalPlayer.ExperienceType.Normal].level);
            Assert.Equal(350, levels[LocalPlayer.ExperienceType.Normal].experienceNeeded);
        }

        [Fact]
        public void ARewardBranchAddsToAndTakesFromThePlayer() {
            // One item of each reward kind, so the + and − below touch every field the asserts
            // check.
            RewardBranch branch = new RewardBranch();
            branch.Add(new CurrencyRewardItem { type = GameCurrencyConstants.Gold, Amount = 100 });
            branch.Add(new XPRewardItem { type = LocalPlayer.ExperienceType.Normal, Amount = 50 });
            branch.Add(new BattlePointRewardItem { Amount = 3, Bonus = 3 });
            branch.Add(new MMRRewardItem { Amount = 12 });
            branch.Add(new ConsumableRewardItem { type = ConsumableConstants.ManaCharge, Amount = 2 });
            branch.Add(new UpgradeRewardItem { type = UpgradeablesConstants.HitPoints, Amount = 1 });
            branch.Add(new SkillRewardItem { Amount = 1 });
            LocalPlayer player = new LocalPlayer { BattlePoints = 4 };

            // Adding returns a new player: player keeps its 0 gold while more has the rewards, and
            // battle points come to 4 + 3 + 3 bonus = 10.
            LocalPlayer more = player + branch;
            Assert.Equal(100, more.currency[GameCurrencyConstants.Gold]);
            Assert.Equal(50, more.levels[LocalPlayer.ExperienceType.Normal].experienceNeeded);
            Assert.Equal(10, more.BattlePoints);
            Assert.Equal(12, more.MatchmakingRating);
            Assert.Equal(2, more.Consumables[ConsumableConstants.ManaCharge]);
            Assert.Equal(1, more.MaximumUpgradeValues[UpgradeablesConstants.HitPoints]);
            Assert.Equal(1, more.SkillUnlockedSoFar);
            Assert.Equal(0, player.currency[GameCurrencyConstants.Gold]);

            // Subtracting the same branch brings gold, xp, battle points and charges back to their
            // values from before the addition, for example 10 − 6 = 4 battle points.
            LocalPlayer back = more - branch;
            Assert.Equal(0, back.currency[GameCurrencyConstants.Gold]);
            Assert.Equal(0, back.levels[LocalPlayer.ExperienceType.Normal].experienceNeeded);
            Assert.Equal(4, back.BattlePoints);
            Assert.Equal(0, back.Consumables[ConsumableConstants.ManaCharge]);

            // A new profile keeps its own values and takes the held one's pending rewards and
            // client-only values; with no new profile the held one stands.
            more.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem { type = GameCurrencyConstants.Gold, Amount = 5 });
            more.LostStreak = 2;
            // merged keeps the new profile's 7 battle points, while LostStreak and the pending 5
            // gold come from more, and the leaderboard is the same object as more's.
            LocalPlayer merged = new LocalPlayer { BattlePoints = 7 } + more;
            Assert.Equal(7, merged.BattlePoints);
            Assert.Equal(2, merged.LostStreak);
            Assert.Equal(5, merged.Rewards.TotalRewards.CurrencyRewardItems[GameCurrencyConstants.Gold]);
            Assert.Same(more.GlobalLeaderBoard, merged.GlobalLeaderBoard);
            // With null as the new profile the result reads 105, more's 100 gold plus its pending
            // 5.
            Assert.Equal(105, ((LocalPlayer)null + more).currency[GameCurrencyConstants.Gold]);
        }
    }
}
