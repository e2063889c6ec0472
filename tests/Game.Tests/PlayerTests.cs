// The start: the Player's loop on scene "Load", as `dotnet run --project stubs/Player` runs it.
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class PlayerTests {
        [Fact]
        public void ThePlayerLoadsTheFirstSceneAndRunsGameTime() {
            StringWriter output = new StringWriter();
            HeadlessPlayer player = new HeadlessPlayer(null, output);
            player.Start("Load");
            player.Execute("wait 2");
            player.Execute("screen");
            player.Execute("quit");
            Assert.Equal("Load", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(60, Time.frameCount);
            Assert.Contains("> wait 2", output.ToString());
            Assert.True(player.Quit);
        }
    }
}
