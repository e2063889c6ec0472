// Runs the game from its start as `dotnet run --project stubs/Player` does, for the tests.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

// One engine a process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    public static class GameRun {
        /// <summary>A new data folder.</summary>
        public static string NewDataFolder() {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The Player started on scene "Load" with this data folder, run that many seconds.</summary>
        public static HeadlessPlayer Start(string dataDir, float seconds, TextWriter output = null) {
            HeadlessPlayer player = new HeadlessPlayer(dataDir, output);
            player.Start("Load");
            Engine.Run(seconds);
            return player;
        }

        /// <summary>Edits the saved player of that data folder, as a user's saved player would have it.</summary>
        public static void EditSave(string dir, Action<JObject> edit) {
            string file = Path.Combine(dir, "offline_player.json");
            JObject save = JObject.Parse(File.ReadAllText(file));
            edit(save);
            File.WriteAllText(file, save.ToString());
        }

        /// <summary>A data folder holding a player who has finished the tutorial, made as the README
        /// says: one start makes the player, then its save file is marked (and edited so).</summary>
        public static string TutorialDonePlayer(Action<JObject> edit = null) {
            string dir = NewDataFolder();
            Start(dir, 3f);
            EditSave(dir, save => {
                save["TutorialStep"] = 2;
                ((JArray)save["TipsSeen"]).Add("TournamentUnlockedCelebration");
                edit?.Invoke(save);
            });
            return dir;
        }

        /// <summary>Each tap, then that many seconds.</summary>
        public static HeadlessPlayer Tap(HeadlessPlayer player, float wait, params string[] taps) {
            foreach (string tap in taps) {
                player.Execute("tap " + tap);
                player.Execute("wait " + wait);
            }
            return player;
        }

        /// <summary>Runs frame by frame until done.</summary>
        public static bool RunUntil(Func<bool> done, float seconds) {
            for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Engine.Step();
            return done();
        }

        public static PlayerController Local { get { return PlayerManager.GetLocalPlayer(); } }
        public static PlayerController Computer { get { return PlayerManager.GetAIPlayer(); } }
        public static double Now { get { return NetworkSingleTon<TimeManager>.instance.networkTime; } }

        /// <summary>The card of that ID in the player's hand, if it is there.</summary>
        public static Orb InHand(PlayerController player, OrbType type, int orbID) {
            return player.orbManager.GetOrbPool(type).hand.FirstOrDefault(o => o != null && o.orbID == orbID);
        }

        /// <summary>Draws the cards into the hand by playing the hand's other cards, each on the first
        /// lane that allows it (a unit's on lane 0, taken off the field again).</summary>
        public static void Draw(PlayerController player, OrbType type, params int[] orbIDs) {
            for (int i = 0; i < 30 && orbIDs.Any(id => InHand(player, type, id) == null); i++) {
                Orb other = null;
                RunUntil(() => (other = player.orbManager.GetOrbPool(type).hand.FirstOrDefault(o => o != null && !orbIDs.Contains(o.orbID) && Enumerable.Range(0, 3).Any(o.IsOrbAllowed))) != null && other.CanOrbBeActivated(), 20f);
                int lane = Enumerable.Range(0, 3).First(other.IsOrbAllowed);
                InterfaceIngame.ActivateOrb(player, other.handIndex, type, other.orbID, lane);
                Engine.Step();
                UnitController drawn = type == OrbType.Unit ? Spawned(player, other.orbID, lane) : null;
                if (drawn != null)
                    NetworkSingleTon<UnitNetworkController>.instance.RemoveUnit(drawn.networkID, false);
            }
        }

        /// <summary>The player's unit of that ID that came onto the lane last.</summary>
        public static UnitController Spawned(PlayerController player, int unitID, int lane) {
            UnitController unit = null;
            RunUntil(() => (unit = UnitManager.instance.allActiveUnits.LastOrDefault(u => u.player == player && u.unitID == unitID && u.laneID == lane && u.isActive)) != null, 5f);
            return unit;
        }

        public static string Screen(HeadlessPlayer player) {
            return string.Join("\n", player.Screen());
        }
    }
}
