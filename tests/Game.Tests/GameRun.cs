// Runs the game from its start as `dotnet run --project stubs/Player` does, for the tests.
using System.IO;
using Newtonsoft.Json.Linq;
using Player;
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

        /// <summary>A data folder holding a player who has finished the tutorial, made as the README
        /// says: one start makes the player, then its save file is marked.</summary>
        public static string TutorialDonePlayer() {
            string dir = NewDataFolder();
            Start(dir, 3f);
            string file = Path.Combine(dir, "offline_player.json");
            JObject save = JObject.Parse(File.ReadAllText(file));
            save["TutorialStep"] = 2;
            ((JArray)save["TipsSeen"]).Add("TournamentUnlockedCelebration");
            File.WriteAllText(file, save.ToString());
            return dir;
        }

        public static string Screen(HeadlessPlayer player) {
            return string.Join("\n", player.Screen());
        }
    }
}
