// The main menu's shop: the store's currency packs (unpaid, and paid only where a test makes the
// store pay), gold-priced bundles, ancient boxes and video bundles, each from a tap to its result.
using System.Linq;
using InAppPurchase.Internal;
using Newtonsoft.Json.Linq;
using Player;
using Xunit;

namespace Game.Tests {
    public class ShopTests {
        /// <summary>
        /// The path prefix of the cells in the shop's misc list; a test adds a cell's name and its
        /// control, as in "BundleCellMisc/Price1".
        /// </summary>
        const string Misc = "UIController/popupsHolder/ShopPopup/_shopMiscContainer/_miscListView/rootPanel/";
        /// <summary>
        /// The path prefix of the cells in the currency tab's featured list, used the same way.
        /// </summary>
        const string Packs = "UIController/popupsHolder/ShopPopup/_shopCurrencyContainer/_featuredListView/rootPanel/";

        /// <summary>The shop opened from the menu by a player past the tutorial who has seen the mana
        /// charges (so the mana bundle is offered) and holds that much gold; then each tap, a second apart.</summary>
        static HeadlessPlayer Shop(int gold, params string[] taps) {
            string dir = GameRun.TutorialDonePlayer(save => {
                save["Wallet"]["Gold"] = gold;
                ((JArray)save["TipsSeen"]).Add("ManaChargesUnlocked");
            });
            // "_shopButton" goes first, so the taps a test passes always start in the open shop;
            // the start itself is given ten seconds to reach the menu.
            return GameRun.Tap(GameRun.Start(dir, 10f), 1f, new[] { "_shopButton" }.Concat(taps).ToArray());
        }

        /// <summary>
        /// Read from the GameManager after the taps, so each assertion sees the profile of the game
        /// the test started last.
        /// </summary>
        static LocalPlayer Model { get { return GameManager.instance.PlayerProfile.Model; } }

        [Fact]
        public void TheCurrencyTabListsThePacksWithTheirPrices() {
            string screen = GameRun.Screen(Shop(1000, "CurrencyTab"));
            Assert.Contains(Packs + "ShopCurrencyCell/_lblName \"Pouch of Gold\"", screen);
            Assert.Contains(Packs + "ShopCurrencyCell/_lblDescription \"500 gold.\"", screen);
            Assert.Contains(Packs + "ShopCurrencyCell/_lblBuyButton \"$0.99\"", screen);
            Assert.Contains(Packs + "ShopCurrencyCell/_lblName \"Pouch of Runes\"", screen);
        }

        [Fact]
        public void APackTheStoreDoesNotPayForAddsNothing() {
            // The headless store does not pay unless PayForTests is set, so the purchase ends in
            // the error popup, grants no runes and leaves no unfinished purchase.
            string screen = GameRun.Screen(Shop(1000, "CurrencyTab", Packs + "ShopCurrencyCell/_btnBuy"));
            Assert.Contains("ErrorPopup/titleLabel \"Error\"", screen);
            Assert.Equal(0, Model.currency[GameCurrencyConstants.Token]);
            Assert.Empty(GameManager.instance.PlayerProfile.UnfinishedPurchases);
        }

        [Fact]
        public void APackTheStorePaysForAddsItsRunesOnce() {
            HeadlessPlayer player;
            try {
                // PayForTests is static and is set only around the start and the taps, and reset
                // in the finally block even if they throw, so other tests still get a store that
                // does not pay.
                HeadlessPurchaseProvider.PayForTests = true;
                player = Shop(1000, "CurrencyTab", Packs + "ShopCurrencyCell/_btnBuy");
            } finally {
                HeadlessPurchaseProvider.PayForTests = false;
            }
            // Two more seconds let the paid purchase be granted before the label and the wallet
            // are checked; the empty list of unfinished purchases shows it will not be granted
            // again.
            player.Execute("wait 2");
            Assert.Contains("FrontScreen/_tokenLabel \"50\"", GameRun.Screen(player));
            Assert.Equal(50, Model.currency[GameCurrencyConstants.Token]);
            Assert.Empty(GameManager.instance.PlayerProfile.UnfinishedPurchases);
        }

        [Fact]
        public void ABundleWithEnoughGoldIsBoughtAfterTheConfirmation() {
            // A worked case: 1000 gold less the bundle's price leaves 750, so the bundle costs
            // 250; the player starts with 1 mana charge (see the next test) and ends with 4, so it
            // adds 3.
            string screen = GameRun.Screen(Shop(1000, Misc + "BundleCellMisc/Price1", "ConfirmPurchasePopup/yesObject"));
            Assert.Contains("FrontScreen/_goldLabel \"750\"", screen);
            Assert.Contains(Misc + "BundleCellMisc/_lblOwnedValue \"4\"", screen);
            Assert.Equal(4, Model.Consumables[ConsumableConstants.ManaCharge]);
        }

        [Fact]
        public void TooLittleGoldOffersAPackAndSpendsNothing() {
            // 100 gold is under the 250 price, so the shop offers a pack at once, without the
            // confirmation, and the gold and the single mana charge stay as they were.
            string screen = GameRun.Screen(Shop(100, Misc + "BundleCellMisc/Price1"));
            Assert.Contains("NotEnoughCurrencyPopup/titleLabel \"Not enough Gold\"", screen);
            Assert.DoesNotContain("ConfirmPurchasePopup", screen);
            Assert.Equal(100, Model.currency[GameCurrencyConstants.Gold]);
            Assert.Equal(1, Model.Consumables[ConsumableConstants.ManaCharge]);
        }

        [Fact]
        public void ABoxShowsWhatItHoldsAndItsRewardsWhenBought() {
            HeadlessPlayer player = Shop(1000, Misc + "AncientBoxCellMisc/rewardsButton");
            Assert.Contains("MysteryBoxRewardsPopup/Guaranteed/Reward1/Name \"Ancient tokens\"", GameRun.Screen(player));
            GameRun.Tap(player, 1f, "MysteryBoxRewardsPopup/hideObject", Misc + "AncientBoxCellMisc/Price1", "ConfirmPurchasePopup/yesObject");
            Assert.Contains("MysteryBoxCelebration/_rewardLabel \"Ancient Box\"", GameRun.Screen(player));
            // The celebration first shows the box; a tap on its tap area moves on to the reward
            // inside it.
            player.Execute("tap _tapArea");
            Assert.Contains("MysteryBoxCelebration/_rewardLabel \"5 Ancient Tokens\"", GameRun.Screen(player));
            // 1000 gold falls to 0, so the box costs all of it.
            Assert.Equal(0, Model.currency[GameCurrencyConstants.Gold]);
        }

        [Fact]
        public void AWatchedVideoGrantsItsBundle() {
            Shop(1000, Misc + "VideoBundleCellMisc/WatchVideo");
            // The player starts with 1 mana charge, so a single watched video adds 1.
            Assert.Equal(2, Model.Consumables[ConsumableConstants.ManaCharge]);
        }
    }
}
