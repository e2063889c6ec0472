// The tutorial from a new player's first start: its matches' stories, hints and rules, the story
// screen after a match, and the skip.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    public class TutorialTests {
        /// <summary>A new player in the first tutorial match, its welcome tapped away.</summary>
        static HeadlessPlayer FirstMatch() {
            // Six seconds bring a new player into the first match, where the welcome overlay must
            // show before it is tapped away.
            HeadlessPlayer player = GameRun.Start(GameRun.NewDataFolder(), 6f);
            Assert.Contains("Tutorial/FullOverlay/textBox \"Welcome, commander!", GameRun.Screen(player));
            player.Execute("tap FullOverlay");
            return player;
        }

        /// <summary>Taps (if given) and waits until the screen shows the text.</summary>
        static string Until(HeadlessPlayer player, string text, string tap = null) {
            // Up to 40 rounds of half a second, about twenty seconds of engine time in all.
            for (int i = 0; i < 40; i++) {
                string screen = GameRun.Screen(player);
                if (screen.Contains(text)) return screen;
                // The control is tapped only while the screen shows it as tappable, so no tap is
                // sent before it appears.
                if (tap != null && screen.Contains(tap + " [tap]")) player.Execute("tap " + tap);
                Engine.Run(0.5f);
            }
            // If the text never appears, the last screen is still returned, so the caller's
            // Contains assertion fails and prints that screen.
            return GameRun.Screen(player);
        }

        /// <summary>A new player's data folder after the first tutorial match was won.</summary>
        static string AfterTheFirstMatch() {
            string dir = GameRun.NewDataFolder();
            // Three seconds are enough to create the save; the edit then marks the first match as
            // played and won without playing it.
            GameRun.Start(dir, 3f);
            GameRun.EditSave(dir, save => {
                save["TutorialStep"] = 1;
                save["NumberOfGamesPlayed"] = 1;
            });
            return dir;
        }

        /// <summary>Plays on as the hints say, onto the lane of the most enemies (else the middle): the
        /// spell, and units while fewer than two of ours are there; until the match ends.</summary>
        static void PlayToTheEnd(HeadlessPlayer player) {
            // At most 80 rounds of one second, stopping once the scene reports that the game has
            // ended.
            for (int i = 0; i < 80 && !Singleton<GameSceneController>.instance.isGameEnded; i++) {
                int lane = CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Enemy, 1);
                player.Execute("drag Card2 HotSpot" + lane);
                // Counts only our own units on the chosen lane; under two, both unit cards go onto
                // that lane after the spell.
                if (Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, PlayerTargetType.Friendly, lane).Count < 2) {
                    player.Execute("drag Card1 HotSpot" + lane);
                    player.Execute("drag Card0 HotSpot" + lane);
                }
                Engine.Run(1f);
            }
        }

        [Fact]
        public void ANewPlayerWinsTheFirstTutorialMatchAndReachesTheStoryScreen() {
            HeadlessPlayer player = FirstMatch();
            PlayToTheEnd(player);
            // "Tap to continue" follows the victory banner, which must still be on that screen.
            Assert.Contains("VictoryBanner/banner_state_Lbl \"Victory!\"", Until(player, "_lblTapToContinue \"Tap to continue\""));
            // The close button is tapped as often as it is offered until the reward celebration
            // shows the new orb.
            Until(player, "MysteryBoxCelebration/_rewardLabel \"New Orb\"", "_closeScreenButton");
            string story = Until(player, "StoryframeScreen/_continueButton", "_tapArea");
            Assert.Contains("StoryframeScreen/_titleLabel \"A First Victory\"", story);
            // One won match counts as one tutorial match in the profile.
            Assert.Equal(1, GameManager.instance.PlayerProfile.Model.TutorialMatches);
        }

        [Fact]
        public void TheFirstCardStoryDrawsTheCardAndItsHandPointsAtTheLaneUntilTheCardIsPlayed() {
            HeadlessPlayer player = FirstMatch();
            // Half a second after the welcome, the first story has drawn its card.
            Engine.Run(0.5f);
            string screen = GameRun.Screen(player);
            Assert.DoesNotContain("Welcome, commander!", screen);
            Assert.Contains("OrbPanel/Slot1/Card1/Name \"Swordsman\"", screen);
            Image hand = player.Find("HelperHand/Hand").GetComponent<Image>();
            // The hand is expected thirty units left of the lane's hot spot; since it moves, the
            // check runs every step, for up to 90 steps, and needs it visible and within one unit.
            Vector3 lane = player.Find("HotSpot1").transform.position + new Vector3(-30f, 0f, 0f);
            bool pointed = false;
            for (int i = 0; i < 90 && !pointed; i++) {
                Engine.Step();
                pointed = hand.enabled && (hand.transform.position - lane).magnitude < 1f;
            }
            Assert.True(pointed);
            player.Execute("drag Card1 HotSpot1");
            Engine.Run(2f);
            // Playing the card onto lane 1 hides the hand and completes the story at index 1.
            Assert.False(hand.enabled);
            Assert.True(Singleton<CoreGameTutorialController>.instance.stories[1].isComplete);
        }

        [Fact]
        public void TheFirstCardMayGoOnlyOntoItsLaneAndOnlyItsUnitIsDrawn() {
            HeadlessPlayer player = FirstMatch();
            Engine.Run(0.5f);
            CoreGameTutorialController tutorial = Singleton<CoreGameTutorialController>.instance;
            // While this story shows, only lane 1 accepts a card; IsOrbTypeLimited gives 1 for
            // units and -1 for spells.
            Assert.False(tutorial.IsLaneAllowed(0));
            Assert.True(tutorial.IsLaneAllowed(1));
            Assert.Equal(1, tutorial.IsOrbTypeLimited(OrbType.Unit));
            Assert.Equal(-1, tutorial.IsOrbTypeLimited(OrbType.Spell));
            // A drag onto the forbidden lane 0 is refused: the card stays in its slot and no unit
            // is spawned.
            player.Execute("drag Card1 HotSpot0");
            Engine.Run(1f);
            Assert.Contains("Slot1/Card1/Name \"Swordsman\"", GameRun.Screen(player));
            Assert.Empty(Singleton<UnitManager>.instance.allActiveUnits);
        }

        [Fact]
        public void TheSecondMatchsStoriesLeadToThePotionAndTheTitanPowerWhichCostNoCharge() {
            HeadlessPlayer player = GameRun.Start(AfterTheFirstMatch(), 6f);
            // The continue buttons are tapped until the next story's select button can be tapped.
            Until(player, "SelectButton [tap]", "_continueButton");
            // Each story draws its card half a second after it shows.
            Until(player, "Send him down a lane", "SelectButton");
            // The one-second wait covers the half second before the story's card is drawn.
            Engine.Run(1f);
            player.Execute("drag Card1 HotSpot1");
            Until(player, "Freeze</color> stops the enemy units");
            Engine.Run(1f);
            player.Execute("drag Card2 HotSpot1");
            Until(player, "ManaPotion/TutorialBox/Text \"Low on mana?");
            PlayerController local = PlayerManager.GetLocalPlayer();
            // Mana is read before the potion, so the tap must raise it.
            int mana = local.stats.GetStatValue(PlayerStatType.Mana);
            player.Execute("tap PotionOrb");
            Assert.True(local.stats.GetStatValue(PlayerStatType.Mana) > mana);
            Until(player, "TitanPower/TutorialBox/Text \"Tap your titan's power");
            // The story brings an enemy to strike.
            List<UnitController> enemies = null;
            // Waits up to 20 × 0.2 s, four seconds in all, for the story's enemy to appear.
            for (int i = 0; i < 20 && (enemies = Singleton<UnitManager>.instance.GetUnits(local.playerID, PlayerTargetType.Enemy, 0, true, false, LaneTargetType.All)).Count == 0; i++)
                Engine.Run(0.2f);
            // Health is noted before the power, so every enemy must then have lost health or be
            // gone.
            Dictionary<UnitController, int> health = enemies.ToDictionary(u => u, u => u.health);
            Assert.NotEmpty(enemies);
            player.Execute("tap TitanPowerOrb");
            Engine.Run(0.5f);
            Assert.All(enemies, u => Assert.True(u.health < health[u] || !u.isActive));
            Assert.DoesNotContain("TutorialBox", GameRun.Screen(player));
            // The uses while their stories showed the buttons took no charge of the match or the player.
            Assert.Equal(1, local.stats.GetStatValue(PlayerStatType.ManaPotion));
            Assert.Equal(1, local.stats.GetStatValue(PlayerStatType.TitanPower));
            PlayToTheEnd(player);
            Assert.Contains("VictoryBanner", Until(player, "_lblTapToContinue"));
            // After the match the profile still holds its single mana charge and single power
            // charge.
            Assert.Equal(1, GameManager.instance.PlayerProfile.Model.Consumables[ConsumableConstants.ManaCharge]);
            Assert.Equal(1, GameManager.instance.PlayerProfile.Model.Consumables[ConsumableConstants.PowerCharge]);
        }

        [Fact]
        public void TheSkipAsksAndGoesToTheTournamentUnlockAndTheMenu() {
            string dir = AfterTheFirstMatch();
            // The online settings file is written into the data folder before the start, and with
            // it the start offers the skip.
            File.WriteAllText(Path.Combine(dir, "online_settings.json"), "{\"ab_skip_tutorial\": 100}");
            HeadlessPlayer player = GameRun.Start(dir, 6f);
            Until(player, "ConfirmSkipTutorialPopup/titleLabel \"Skip the tutorial?\"", "Skip/Button");
            // Confirming the skip leads to the tournament unlock and marks the tutorial completed
            // before the menu is reached.
            Assert.Contains("Tournaments Unlocked!", Until(player, "Continue \"Tap to continue\"", "yesObject"));
            Assert.True(GameManager.instance.PlayerProfile.Model.TutorialCompleted);
            player.Execute("tap Continue");
            Assert.Contains("FrontScreen/_playButton", Until(player, "FrontScreen"));
        }
    }
}
