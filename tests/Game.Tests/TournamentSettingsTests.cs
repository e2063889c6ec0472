// The tournament, leaderboards and settings from the main menu of a player who has finished the tutorial.
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class TournamentSettingsTests {
        /// <summary>
        /// The eight opponents of the saved tournament, in the rank order the tests expect above
        /// the player.
        /// </summary>
        static readonly string[] Opponents = { "Aldric", "Brenna", "Corvin", "Dagny", "Eskil", "Freya", "Garrick", "Hilde" };

        /// <summary>The main menu of that player (a new one by default), then these taps.</summary>
        static HeadlessPlayer Menu(string dir, params string[] taps) {
            // Passing a folder lets a test start the same save again; null gives a fresh player
            // past the tutorial.
            return GameRun.Tap(GameRun.Start(dir ?? GameRun.TutorialDonePlayer(), 10f), 1f, taps);
        }

        /// <summary>The names the rows of a list show, top to bottom.</summary>
        static string[] Names(HeadlessPlayer player, string row) {
            // A screen line reads as a path followed by "text"; splitting on '"' and taking the
            // second part yields the text. The filter keeps only the name labels of rows of the
            // given cell, in screen order.
            return player.Screen().Where(l => l.Contains(row + "/_nameLbl ")).Select(l => l.Split('"')[1]).ToArray();
        }

        static AudioSource[] Music() {
            // The audio manager's looping sources are taken as the music, which keeps one-shot
            // sounds out of the checks.
            return TitanAudioManager.instance.GetComponents<AudioSource>().Where(s => s.loop).ToArray();
        }

        [Fact]
        public void TheTournamentTabListsItsPlayersInRankOrderWithThePlayerMarked() {
            HeadlessPlayer player = Menu(null, "_tournamentButton");
            // The player comes ninth, after all eight opponents.
            Assert.Equal(Opponents.Append("Player"), Names(player, "TournamentCell"));
            // The player's cell is found by its label text "Player"; its backdrop sprite is what
            // marks it.
            TournamentCell mine = Object.FindObjectsOfType<TournamentCell>().Single(c => c.GetComponentsInChildren<UILabel>().Any(l => l.text == "Player"));
            Assert.Equal("skilltree_backdrop_current", mine.transform.Find("_cellBackground").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void TheRewardsTabScrollsToThePlayersRank() {
            // Gives the participant whose type is 1 twenty battle points before the start; the
            // rewards tab then shows a reward of 10 tokens.
            string dir = GameRun.TutorialDonePlayer(save => save["Tournament"]["Participants"].First(p => (int)p["TournamentParticipantType"] == 1)["BattlePoints"] = 20);
            HeadlessPlayer player = Menu(dir, "_tournamentButton", "_rewardButton");
            Assert.Contains("TournamentRewardsListCell/TokenAmount \"10\"", GameRun.Screen(player));
            UIPanel panel = player.Find("_tournamentRewards/_scrollView/rootPanel").GetComponent<UIPanel>();
            Transform league1 = panel.GetComponentsInChildren<UILabel>().Single(l => l.text == "League 1").transform.parent;
            // A non-zero position shows the list really scrolled; a row already at the top would
            // match the clip offset trivially.
            Assert.NotEqual(0f, league1.localPosition.y);
            Assert.Equal(league1.localPosition.y, panel.clipOffset.y);
        }

        /// <summary>The offline server's clock is the device's: a saved tournament ending in an hour
        /// shows an hour left; once its end has passed, the next start ends it with its rewards.</summary>
        [Fact]
        public void TheTournamentEndsByTheDevicesClock() {
            string dir = GameRun.TutorialDonePlayer(save => save["Tournament"]["Finish"] = System.DateTime.UtcNow.AddHours(1));
            // Some time passes between the save and the drawing, so only the "0h 59m" prefix is
            // checked.
            Assert.Contains("TournamentCellTop/_timeLeftLabel \"0h 59m", GameRun.Screen(Menu(dir, "_tournamentButton")));
            // The same save is moved to a minute past its end, so the next start finds the
            // tournament over.
            GameRun.EditSave(dir, save => save["Tournament"]["Finish"] = System.DateTime.UtcNow.AddMinutes(-1));
            Assert.Contains("TournamentEndPopup/titleLabel \"The tournament is over\"", GameRun.Screen(Menu(dir)));
            // The saved number of 1 shows that ending the tournament was written to the offline
            // save.
            Assert.Equal(1, (int)JObject.Parse(File.ReadAllText(Path.Combine(dir, "offline_player.json")))["Tournament"]["Number"]);
        }

        [Fact]
        public void TheWorldLeaderboardListsItsPlayers() {
            HeadlessPlayer player = Menu(null, "_tournamentButton", "WorldTab");
            // Take(4), then "Player", then Skip(4): the player is fifth among the nine, which
            // matches "Rank 5".
            Assert.Equal(Opponents.Take(4).Append("Player").Concat(Opponents.Skip(4)), Names(player, "LeaderBoardCell"));
            Assert.Contains("LeaderBoardCellTop/_playerRankLbl \"Rank 5\"", GameRun.Screen(player));
        }

        [Fact]
        public void TurningMusicOffMutesTheAudioPlayerAndIsKeptAfterARestart() {
            string dir = GameRun.TutorialDonePlayer();
            Menu(dir, "_settingsButton", "_btnMusic", "SettingsPopup/hideObject");
            // NotEmpty is checked first because Assert.All would pass on an empty array.
            Assert.NotEmpty(Music());
            Assert.All(Music(), s => Assert.True(s.mute));
            // A second start of the same folder shows the setting is read back from the saved
            // local settings.
            Menu(dir);
            Assert.False(SaveGame.instance.LocalSettings.toggleMusic);
            Assert.NotEmpty(Music());
            Assert.All(Music(), s => Assert.True(s.mute));
        }

        [Fact]
        public void TurningNotificationsOffUnsubscribes() {
            HeadlessPlayer player = Menu(null, "_settingsButton", "_btnNotifications");
            NotificationsManager notifications = GameManager.instance.NotificationsManager;
            Assert.True(notifications.IsSubscribed);
            // The first tap leaves the manager subscribed; a second tap and a one-second wait must
            // leave it both unsubscribed and disabled.
            player.Execute("tap _btnNotifications");
            player.Execute("wait 1");
            Assert.False(notifications.IsSubscribed);
            Assert.False(notifications.NotificationsEnabled);
        }

        [Fact]
        public void ThreeTapsOpenTheDiagnosticsList() {
            HeadlessPlayer player = Menu(null, "_settingsButton", "_btnSecretScreen", "_btnSecretScreen");
            // Two taps are not enough: only the third opens the list, whose first entry shows the
            // OFFLINE server state of an offline start.
            Assert.DoesNotContain("_secretScreen", GameRun.Screen(player));
            player.Execute("tap _btnSecretScreen");
            Assert.Contains("_secretScreen/Container/_listView/rootPanel/SecretScreenListCell/_lblInfo \"OFFLINE\"", GameRun.Screen(player));
        }
    }
}
