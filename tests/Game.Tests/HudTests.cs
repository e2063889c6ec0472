// The match HUD and touch input, in a match against the computer from the main menu.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Player;
using Xunit;

namespace Game.Tests {
    /// <summary>
    /// Every test builds its own match through Match and then drives it with the player's script
    /// commands (tap, drag, wait) before reading HUD lines of the screen listing. The computer is
    /// not stopped here, so it plays its own cards.
    /// </summary>
    public class HudTests {
        /// <summary>A tutorial-done player in a match against the computer, its HUD in. The player holds
        /// charges and a tougher village when asked; the connection check reads the player's file.</summary>
        static HeadlessPlayer Match(bool charges = false) {
            string dir = GameRun.TutorialDonePlayer(save => {
                if (charges) {
                    save["ManaCharges"] = 1;
                    // The HitPoints upgrade level of 20 is written together with the mana charge,
                    // so both apply to a Match(charges: true) player.
                    save["CurrentUpgradeLevels"]["HitPoints"] = 20;
                }
            });
            string file = Path.Combine(dir, "offline_player.json");
            File.WriteAllText(Path.Combine(dir, "online_settings.json"), new JObject { ["ping_check_url"] = new Uri(file).AbsoluteUri }.ToString());
            HeadlessPlayer player = GameRun.Start(dir, 6f);
            // These are the same script lines a user of the Player would type: Play, a 2 s wait,
            // Select, then 3 s for the HUD to come in.
            foreach (string line in new[] { "tap _playButton", "wait 2", "tap _selectButton", "wait 3" }) player.Execute(line);
            return player;
        }

        static string Shown(HeadlessPlayer player, string path) {
            // The path must be followed by a space, so "Card1" can't match a line for "Card10".
            // The result is the rest of the line (the quoted text and any marks), or null if the
            // element isn't listed.
            string line = player.Screen().FirstOrDefault(l => l.StartsWith("HUD/GameUI/" + path + " "));
            return line?.Substring(("HUD/GameUI/" + path + " ").Length);
        }

        /// <summary>
        /// Mana is read from the local player's stats on each use, so before and after values
        /// differ once a card or potion changes it.
        /// </summary>
        static int Mana { get { return PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.Mana); } }

        [Fact]
        public void OrbPanelShowsTheDealtCards() {
            HeadlessPlayer player = Match();
            OrbManager orbs = PlayerManager.GetLocalPlayer().orbManager;
            Orb[] hand = orbs.GetOrbPool(OrbType.Unit).hand.Concat(orbs.GetOrbPool(OrbType.Spell).hand).ToArray();
            // The unit hand and the spell hand together fill four slots. Slot i runs over the unit
            // cards first, then the spell cards, which is the order the panel is checked in.
            Assert.Equal(4, hand.Length);
            for (int i = 0; i < hand.Length; i++) {
                Assert.Equal("\"" + hand[i].data.localizedName + "\"", Shown(player, "OrbPanel/Slot" + i + "/Card" + i + "/Name"));
                Assert.Equal("\"" + hand[i].cost + "\"", Shown(player, "OrbPanel/Slot" + i + "/Card" + i + "/Cost"));
            }
        }

        [Fact]
        public void DragFromACardSlotToALaneSpawnsThatUnitThereAndSpendsItsMana() {
            HeadlessPlayer player = Match();
            player.Execute("wait 3");
            // After the extra 3 s, the first unit card that mana covers is chosen. First throws if
            // no unit card is affordable yet.
            Orb card = PlayerManager.GetLocalPlayer().orbManager.GetOrbPool(OrbType.Unit).hand.First(o => o.cost <= Mana);
            int before = Mana;
            // The drag goes from the card's panel object, named after its handIndex, to lane 2's
            // hot spot. The asserts after it need no wait, because the spend and the spawn are
            // visible right after the drag command.
            player.Execute("drag Card" + card.handIndex + " HotSpot2");
            Assert.Equal(before - card.cost, Mana);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnitController>(), u => !u.isInPool && u.player.isLocalPlayer && u.unitID == card.orbID && u.laneID == 2);
        }

        [Fact]
        public void ADropOnNoLaneSpendsNothing() {
            HeadlessPlayer player = Match();
            player.Execute("wait 8");
            string name = Shown(player, "OrbPanel/Slot0/Card0/Name");
            // The drop lands on the mana bar, not on a lane hot spot. The slot then still shows
            // the same card name, and no local unit is out of its pool.
            player.Execute("drag Card0 ManaBar");
            Assert.Equal(10, Mana);
            Assert.Equal(name, Shown(player, "OrbPanel/Slot0/Card0/Name"));
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<UnitController>(), u => !u.isInPool && u.player.isLocalPlayer);
        }

        [Fact]
        public void ATapOnTheChargedPotionRaisesMana() {
            HeadlessPlayer player = Match(charges: true);
            // The loop polls once a second, up to 40 times, until the potion orb's line reads a
            // count of 1 with the tap mark.
            for (int i = 0; i < 40 && Shown(player, "ManaPotion/PotionOrb") != "1 [tap]"; i++) player.Execute("wait 1");
            player.Execute("drag Card0 HotSpot1");
            int before = Mana;
            player.Execute("tap PotionOrb");
            Assert.True(Mana > before);
            // The save held one mana charge, so a single tap leaves the ManaPotion stat at 0.
            Assert.Equal(0, PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.ManaPotion));
        }

        [Fact]
        public void TheEmoteToggleSlidesThePanelInAndAnEmoteTapShowsTheEmote() {
            HeadlessPlayer player = Match();
            UnityEngine.RectTransform frame = (UnityEngine.RectTransform)player.Find("Emotes/Frame").transform;
            // The panel frame starts slid out at x = -750, and one second after the toggle it is
            // expected at 0.
            Assert.Equal(-750f, frame.anchoredPosition.x);
            player.Execute("wait 3"); // the toggle waits one emote cooldown from the match's start
            player.Execute("tap Emotes/Toggle");
            player.Execute("wait 1");
            Assert.Equal(0f, frame.anchoredPosition.x);
            player.Execute("tap Emote0");
            Assert.Equal("\"Well played!\"", Shown(player, "Emotes/LocalEmote/Text/Label"));
        }

        [Fact]
        public void TheManaBarFollowsThePlayersMana() {
            HeadlessPlayer player = Match();
            // The counter's text is checked against the mana stat after each of four seconds,
            // while mana regenerates.
            for (int i = 0; i < 4; i++) {
                player.Execute("wait 1");
                Assert.Equal("\"" + Mana + "\"", Shown(player, "ManaBar/textManaCounter"));
            }
            // The card goes on lane 0, and the counter is read with no wait after the drag.
            player.Execute("drag Card1 HotSpot0");
            Assert.Equal("\"" + Mana + "\"", Shown(player, "ManaBar/textManaCounter"));
        }

        [Fact]
        public void TheHealthPizzaFollowsVillageHealth() {
            HeadlessPlayer player = Match();
            PlayerStats stats = PlayerManager.GetLocalPlayer().stats;
            int start = stats.GetStatValue(PlayerStatType.Health);
            // The local side plays nothing, so any health lost within up to 40 s comes from the
            // computer's own play.
            for (int i = 0; i < 40 && stats.GetStatValue(PlayerStatType.Health) == start; i++) player.Execute("wait 1");
            Assert.True(stats.GetStatValue(PlayerStatType.Health) < start);
            Assert.Equal("\"" + stats.GetStatValue(PlayerStatType.Health) + "\"", Shown(player, "HealthPizza/Local/HP"));
            // The remote side's HP label is compared with PlayerManager.GetRemotePlayer, which is
            // the computer in this match.
            Assert.Equal("\"" + PlayerManager.GetRemotePlayer().stats.GetStatValue(PlayerStatType.Health) + "\"", Shown(player, "HealthPizza/Remote/HP"));
        }
    }
}
