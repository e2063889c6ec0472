// Runs the game from its start as `dotnet run --project stubs/Player` does, for the tests.
using System;
using System.IO;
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

        public static string Screen(HeadlessPlayer player) {
            return string.Join("\n", player.Screen());
        }
    }
}
