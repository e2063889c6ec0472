// The start: from scene "Load" through the boot to the first screen.
using System.IO;
using UnityEngine.Headless;
using Xunit;

namespace Game.Tests {
    /// <summary>
    /// Each test starts from scene "Load" and reads the screen listing that GameRun.Screen joins
    /// with line breaks, so each assertion is a substring of one listing line: the element path,
    /// its text in quotes, and a "[tap]" mark where the listing gives one.
    /// </summary>
    public class BootTests {
        [Fact]
        public void TheStartReachesTheMainMenuWithThePlayersCurrencies() {
            Player.HeadlessPlayer player = GameRun.Start(GameRun.TutorialDonePlayer(), 10f);
            string screen = GameRun.Screen(player);
            Assert.Contains("FrontScreen/_goldLabel \"1000\"", screen);
            Assert.Contains("FrontScreen/_tokenLabel \"0\"", screen);
            Assert.Contains("FrontScreen/_shopButton [tap]", screen);
        }

        [Fact]
        public void AStartWithoutTheStaticDataShowsTheErrorPopup() {
            // Both data folders are new and empty, and TextWriter.Null throws away the player's
            // output. The player is started by hand rather than through GameRun.Start, so that
            // Engine.ResourcesRoot can be set to the empty folder between the player's
            // construction and its start.
            Player.HeadlessPlayer player = new Player.HeadlessPlayer(GameRun.NewDataFolder(), TextWriter.Null);
            Engine.ResourcesRoot = GameRun.NewDataFolder();
            player.Start("Load");
            Engine.Run(5f);
            string screen = GameRun.Screen(player);
            Assert.Contains("ErrorPopup", screen);
            Assert.DoesNotContain("FrontScreen", screen);
        }
    }
}
