// The tutorial from a new player's first start: its matches' stories, hints and rules, the story
// screen after a match, and the skip.
using System.IO;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    public class TutorialTests {
        /// <summary>A new player in the first tutorial match, its welcome tapped away.</summary>
        static HeadlessPlayer FirstMatch() {
            HeadlessPlayer player = GameRun.Start(GameRun.NewDataFolder(), 6f);
            Assert.Contains("Tutorial/FullOverlay/textBox \"Welcome, commander!", GameRun.Screen(player));
            player.Execute("tap FullOverlay");
            return player;
        }

        /// <summary>Taps (if given) and waits until the screen shows the text.</summary>
        static string Until(HeadlessPlayer player, string text, string tap = null) {
            for (int i = 0; i < 40; i++) {
                string screen = GameRun.Screen(player);
                if (screen.Contains(text)) return screen;
                if (tap != null && screen.Contains(tap + " [tap]")) player.Execute("tap " + tap);
                Engine.Run(0.5f);
            }
            return GameRun.Screen(player);
        }

        [Fact]
        public void ANewPlayerWinsTheFirstTutorialMatchAndReachesTheStoryScreen() {
            HeadlessPlayer player = FirstMatch();
            // As the hints say, onto the lane of the most enemies (else the middle): the spell, and
            // units while fewer than two of ours are there.
            for (int i = 0; i < 80 && !Lanveren<GameSceneController>.instance.isGameEnded; i++) {
                int lane = CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Enemy, 1);
                player.Execute("drag Card2 HotSpot" + lane);
                if (Lanveren<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, PlayerTargetType.Friendly, lane).Count < 2) {
                    player.Execute("drag Card1 HotSpot" + lane);
                    player.Execute("drag Card0 HotSpot" + lane);
                }
                Engine.Run(1f);
            }
            Assert.Contains("VictoryBanner/banner_state_Lbl \"Victory!\"", Until(player, "_lblTapToContinue \"Tap to continue\""));
            Until(player, "MysteryBoxCelebration/_rewardLabel \"New Orb\"", "_closeScreenButton");
            string story = Until(player, "StoryframeScreen/_continueButton", "_tapArea");
            Assert.Contains("StoryframeScreen/_titleLabel \"A First Victory\"", story);
            Assert.Equal(1, GameManager.instance.PlayerProfile.Model.TutorialMatches);
        }

        [Fact]
        public void TheFirstCardStoryDrawsTheCardAndItsHandPointsAtTheLaneUntilTheCardIsPlayed() {
            HeadlessPlayer player = FirstMatch();
            Engine.Run(0.5f);
            string screen = GameRun.Screen(player);
            Assert.DoesNotContain("Welcome, commander!", screen);
            Assert.Contains("OrbPanel/Slot1/Card1/Name \"Swordsman\"", screen);
            Image hand = player.Find("HelperHand/Hand").GetComponent<Image>();
            Vector3 lane = player.Find("HotSpot1").transform.position + new Vector3(-30f, 0f, 0f);
            bool pointed = false;
            for (int i = 0; i < 90 && !pointed; i++) {
                Engine.Step();
                pointed = hand.enabled && (hand.transform.position - lane).magnitude < 1f;
            }
            Assert.True(pointed);
            player.Execute("drag Card1 HotSpot1");
            Engine.Run(2f);
            Assert.False(hand.enabled);
            Assert.True(Lanveren<CoreGameTutorialController>.instance.stories[1].isComplete);
        }

        [Fact]
        public void TheFirstCardMayGoOnlyOntoItsLaneAndOnlyItsUnitIsDrawn() {
            HeadlessPlayer player = FirstMatch();
            Engine.Run(0.5f);
            CoreGameTutorialController tutorial = Lanveren<CoreGameTutorialController>.instance;
            Assert.False(tutorial.IsLaneAllowed(0));
            Assert.True(tutorial.IsLaneAllowed(1));
            Assert.Equal(1, tutorial.IsOrbTypeLimited(OrbType.Unit));
            Assert.Equal(-1, tutorial.IsOrbTypeLimited(OrbType.Spell));
            player.Execute("drag Card1 HotSpot0");
            Engine.Run(1f);
            Assert.Contains("Slot1/Card1/Name \"Swordsman\"", GameRun.Screen(player));
            Assert.Empty(Lanveren<UnitManager>.instance.allActiveUnits);
        }

        [Fact]
        public void TheSkipAsksAndGoesToTheTournamentUnlockAndTheMenu() {
            string dir = GameRun.NewDataFolder();
            GameRun.Start(dir, 3f);
            string file = Path.Combine(dir, "offline_player.json");
            JObject save = JObject.Parse(File.ReadAllText(file));
            save["TutorialStep"] = 1;
            save["NumberOfGamesPlayed"] = 1;
            File.WriteAllText(file, save.ToString());
            File.WriteAllText(Path.Combine(dir, "online_settings.json"), "{\"ab_skip_tutorial\": 100}");
            HeadlessPlayer player = GameRun.Start(dir, 6f);
            Until(player, "ConfirmSkipTutorialPopup/titleLabel \"Skip the tutorial?\"", "Skip/Button");
            Assert.Contains("Tournaments Unlocked!", Until(player, "Continue \"Tap to continue\"", "yesObject"));
            Assert.True(GameManager.instance.PlayerProfile.Model.TutorialCompleted);
            player.Execute("tap Continue");
            Assert.Contains("FrontScreen/_playButton", Until(player, "FrontScreen"));
        }
    }
}
