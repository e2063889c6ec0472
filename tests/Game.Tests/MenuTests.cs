// The main menu's titans, ancients, skill tree and profile upgrades: each change from the taps to
// the profile, the screen and (after a new start with the same data folder) the save.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Player;
using Xunit;

namespace Game.Tests {
    public class MenuTests {
        /// <summary>
        /// Path prefix of the first ancient's cell inside the deck popup; tests join it with a
        /// child such as "AncientCell/expandButton" or "_ancientInfoCell/Button/Purchase" to tap
        /// inside that cell.
        /// </summary>
        const string Ancient = "UIController/popupsHolder/UnitOrSpellSelectPopup/_ancientsContainer/_ancientsListView/rootPanel/AncientListCell/";

        /// <summary>A player past the tutorial (its first menu popups seen), its save edited, started on
        /// the menu; then each tap, two seconds apart.</summary>
        static HeadlessPlayer Menu(Action<JObject> edit, out string dir, params string[] taps) {
            // The two entries marked as seen keep the notifications popup and the first health
            // upgrade claim from showing over the menu. The edit runs after them, so a test's own
            // change has the last word on the save, and the folder returned in dir lets a test
            // start again on that same save.
            dir = GameRun.TutorialDonePlayer(save => {
                ((JArray)save["TipsSeen"]).Add("NotificationsPopup");
                ((JArray)save["OneTimeClaimables"]).Add("FirstHealthUpgrade");
                edit(save);
            });
            return Tap(GameRun.Start(dir, 10f), taps);
        }

        /// <summary>
        /// The one tapping path for every test, always with the same 2f gap, and returning the
        /// player so a test can go on from it.
        /// </summary>
        static HeadlessPlayer Tap(HeadlessPlayer player, params string[] taps) {
            return GameRun.Tap(player, 2f, taps);
        }

        /// <summary>
        /// Read anew from GameManager.instance on each use, so after GameRun.Start on the same
        /// folder the asserts see the reloaded profile rather than the one from before the restart.
        /// </summary>
        static LocalPlayer Model { get { return GameManager.instance.PlayerProfile.Model; } }

        /// <summary>
        /// Taken as the first entry of AncientUnitSelections; the tests edit it through save key
        /// "7", the id the select test reads back for the first vault cell.
        /// </summary>
        static AncientUnitSelection Dragon { get { return Model.AncientUnitSelections.Values.First(); } }

        /// <summary>
        /// Found by unit id 8, the same key the unlock test edits in the save and reads back from
        /// settings.ancientUnit.
        /// </summary>
        static AncientUnitSelection Hydra { get { return Model.AncientUnitSelections.Values.First(a => a.unit.unitData.ID == 8); } }

        [Fact]
        public void TheVaultsSelectStartsTheMatchWithAnUnlockedAncientAndDoesNothingForALockedOne() {
            // The vault lists the Dragon, unlocked from the start, then the Hydra, locked.
            HeadlessPlayer player = Menu(s => { }, out string dir, "_playButton", "AncientUnitListCell#2");
            // A locked cell labels the select button "Locked" and gives it no [tap] marker in the
            // screen dump, so the tap below must leave AncientUnitsScreen on top.
            Assert.Contains("AncientUnitsScreen/_selectButtonLabel \"Locked\"", GameRun.Screen(player));
            Assert.DoesNotContain("_selectButton [tap]", GameRun.Screen(player));
            Tap(player, "_selectButton");
            Assert.IsType<AncientUnitsScreen>(UIController.instance.screenManager.Top);
            Tap(player, "AncientUnitListCell#1");
            // Picking the first, unlocked cell makes the button tappable, and its tap writes id 7
            // into the local player's settings.
            Assert.Contains("AncientUnitsScreen/_selectButton [tap]", GameRun.Screen(player));
            Tap(player, "_selectButton");
            Assert.Equal(7, PlayerManager.GetLocalPlayer().settings.ancientUnit);
        }

        [Fact]
        public void ALockedAncientIsUnlockedInTheDeckWithItsTokensAndGoldAndCanThenBePicked() {
            Menu(s => s["AncientUnits"]["8"]["AncientTokens"] = 5, out string dir,
                "_deckButton", "AncientUnlockPopup/hideObject", "UITutorialHighlight/_ancientInfoCell/Button/Purchase", "ConfirmPurchasePopup/yesObject",
                "UnitOrSpellSelectPopup/hideObject", "_playButton", "AncientUnitListCell#2", "_selectButton");
            // The 5 tokens put in the save are spent by the unlock (5 to 0), the gold goes from
            // 1000 to 500, and the Hydra can then be picked from the vault, so ancientUnit reads
            // 8.
            Assert.Equal(1, Hydra.UpgradeLevel);
            Assert.Equal(0, Hydra.AncientTokens);
            Assert.Equal(500, Model.currency[GameCurrencyConstants.Gold]);
            Assert.Equal(8, PlayerManager.GetLocalPlayer().settings.ancientUnit);
        }

        [Fact]
        public void AnotherOwnedTitanIsSelectedInTheProfileAndTheMenu() {
            // Buying the Sorcerer selects it; the Knight is then chosen again.
            HeadlessPlayer player = Menu(s => s["Wallet"]["Gold"] = 3000, out string dir,
                "_titansButton", "PageDot(Clone)#2", "Buy/Two/Button1", "ConfirmPurchasePopup/yesObject");
            // The purchase selects the bought titan at once; 3000 less the 2000 price leaves 1000
            // gold.
            Assert.Equal(2, Model.SelectedTitan.Titan.titanData.ID);
            Assert.Equal(1000, Model.currency[GameCurrencyConstants.Gold]);
            // Back on the first page, select and back make the Knight the selected titan in the
            // model and on the front screen.
            Tap(player, "PageDot(Clone)#1", "_selectButton", "_backButton");
            Assert.Equal(1, Model.SelectedTitan.Titan.titanData.ID);
            Assert.Contains("FrontScreen/_titanLabel \"Knight\"", GameRun.Screen(player));
            // A new start on the same folder must show both the choice and the two owned titans,
            // so they come from the save and not from memory.
            player = GameRun.Start(dir, 10f);
            Assert.Contains("FrontScreen/_titanLabel \"Knight\"", GameRun.Screen(player));
            Assert.Equal(2, Model.OwnedTitans.Count);
        }

        [Fact]
        public void TheDeckOpenedAgainShowsEachTappedCardsDetails() {
            // Each opening lists the cards anew; a tap on the second shows the card as on the first.
            HeadlessPlayer player = Menu(s => { }, out _, "_deckButton", "UnitsTab", "UnitCell/expandButton#1",
                "UnitOrSpellSelectPopup/hideObject", "_deckButton", "UnitsTab", "UnitCell/expandButton#2");
            // The second opening lists the cells anew, so its second expand button shows the
            // second unit and not the one expanded before.
            Assert.Contains("_unitInfoCell/_labelNameText \"Spearman\"", GameRun.Screen(player));
            Tap(player, "SpellsTab", "SpellCell/expandButton#2");
            Assert.Contains("_spellInfoCell/_labelName \"Freeze\"", GameRun.Screen(player));
        }

        [Fact]
        public void AnAncientUpgradeWithEnoughTokensRaisesItsLevelAndTakesItsPrice() {
            // The save gives the first ancient 20 tokens at level 1; the upgrade takes 10 tokens
            // (20 to 10) and all 1000 gold, which the front screen and, after the restart, the
            // reloaded profile both show.
            HeadlessPlayer player = Menu(s => s["AncientUnits"]["7"] = JObject.FromObject(new { AncientTokens = 20, UpgradeLevel = 1 }), out string dir,
                "_deckButton", Ancient + "AncientCell/expandButton", Ancient + "_ancientInfoCell/Button/Purchase", "UpgradeAncientPopup/_purchaseBtn",
                "ConfirmPurchasePopup/yesObject");
            Assert.Equal(2, Dragon.UpgradeLevel);
            Assert.Equal(10, Dragon.AncientTokens);
            Assert.Contains("FrontScreen/_goldLabel \"0\"", GameRun.Screen(player));
            GameRun.Start(dir, 10f);
            Assert.Equal(2, Dragon.UpgradeLevel);
            Assert.Equal(0, Model.currency[GameCurrencyConstants.Gold]);
        }

        [Fact]
        public void AnAncientUpgradeWithTooFewTokensShowsTheNotEnoughPopupAndChangesNothing() {
            HeadlessPlayer player = Menu(s => s["AncientUnits"]["7"] = JObject.FromObject(new { AncientTokens = 2, UpgradeLevel = 1 }), out string dir,
                "_deckButton", Ancient + "AncientCell/expandButton", Ancient + "_ancientInfoCell/Button/Disabled");
            Assert.Contains("MysteryBoxClaimPopup/titleLabel \"Not enough tokens\"", GameRun.Screen(player));
            Assert.Equal(1, Dragon.UpgradeLevel);
            Assert.Equal(2, Dragon.AncientTokens);
            Assert.Equal(1000, Model.currency[GameCurrencyConstants.Gold]);
        }

        [Fact]
        public void SkillChoicesInTwoRowsAreSavedAndAppliedInTheNextMatch() {
            // Level 2's second skill makes the Giant (unit 3) cheaper, level 4's the Boulder (spell 1).
            Menu(s => s["SkillsUnlocked"] = 2, out string dir,
                "_skillTreeButton", "Skill2#1", "Skill2#2", "SkillTreePopup/hideObject");
            HeadlessPlayer player = Tap(GameRun.Start(dir, 10f), "_skillTreeButton");
            Assert.Contains("SkillTreeCell/_lblDescription \"Cheap Giant\"", GameRun.Screen(player));
            Assert.Contains("SkillTreeCell/_lblDescription \"Cheap Boulder\"", GameRun.Screen(player));
            Tap(player, "SkillTreePopup/hideObject", "_playButton", "_selectButton");
            // The wait lets the match start before its card costs are read.
            player.Execute("wait 5");
            // Index 1 in each row is that row's second skill.
            Assert.Equal(new[] { 1, 1 }, Model.SelectedTitan.SkillSelections);
            foreach (IOrbData card in new[] { InterfaceStaticData.GetOrbData(OrbType.Unit, 3), InterfaceStaticData.GetOrbData(OrbType.Spell, 1) }) {
                // Each card costs one less than its static orbCost once the match applies the
                // chosen skills.
                Assert.Equal(card.orbCost - 1, new Orb(card, PlayerManager.GetLocalPlayer()).cost);
            }
        }

        [Fact]
        public void AnUpgradePurchaseRaisesTheUpgradeAndTakesItsPrice() {
            // The cap of 1 lets HitPoints rise one level; the purchase sets it to 1 and takes 200
            // gold, 1000 to 800, and both are still there after the restart.
            HeadlessPlayer player = Menu(s => s["MaximumUpgradeLevels"]["HitPoints"] = 1, out string dir,
                "_profileButton", "Buy/One/Button", "ConfirmPurchasePopup/yesObject");
            Assert.Equal(1, Model.CurrentUpgradeValues[UpgradeablesConstants.HitPoints]);
            Assert.Contains("FrontScreen/_goldLabel \"800\"", GameRun.Screen(player));
            GameRun.Start(dir, 10f);
            Assert.Equal(1, Model.CurrentUpgradeValues[UpgradeablesConstants.HitPoints]);
            Assert.Equal(800, Model.currency[GameCurrencyConstants.Gold]);
        }

        [Fact]
        public void ATitanThePlayerCanAffordIsOfferedOnceAndTheOfferOpensTheTitans() {
            // The Sorcerer costs 2000 gold; the offer waits for the online setting's 25 matches.
            HeadlessPlayer player = Menu(s => { s["Wallet"]["Gold"] = 2000; s["NumberOfGamesPlayed"] = 25; }, out string dir);
            // 2000 gold meets the Sorcerer's price and 25 games meet the wait, so the offer shows
            // at start with no tap.
            Assert.Contains("TutorialTitanUnlockPopup/titleLabel \"A new titan\"", GameRun.Screen(player));
            Tap(player, "TutorialTitanUnlockPopup/rateAppBtn");
            // The offer's button closes it and opens the titan selector on its first page, the
            // Knight.
            Assert.Contains("UITitanSelectorController/_infoPanel/labelTitanName \"Knight\"", GameRun.Screen(player));
            Assert.DoesNotContain("TutorialTitanUnlockPopup", GameRun.Screen(player));
            // A second start on the same save does not offer the titan again.
            Assert.DoesNotContain("TutorialTitanUnlockPopup", GameRun.Screen(GameRun.Start(dir, 10f)));
        }
    }
}
