// The UI framework's rules (UIController): the screen stack, a popup's hide action, the blocker.
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    /// <summary>
    /// An empty subclass, so that PushScreen has two distinct screen types to stack.
    /// </summary>
    public class MenuScreen : UIController.ScreenManager.UIScreen { }
    public class ShopScreen : UIController.ScreenManager.UIScreen { }

    public class UiFrameworkTests {
        /// <summary>
        /// Each test builds its own controller and headless player, so no screen or popup stack
        /// carries over from another test.
        /// </summary>
        static UIController NewUI(out HeadlessPlayer player) {
            player = new HeadlessPlayer(null, new StringWriter());
            return new GameObject("UIController").AddComponent<UIController>();
        }

        [Fact]
        public void ScreensStackGoBackAndClear() {
            UIController ui = NewUI(out HeadlessPlayer player);
            MenuScreen menu = null;
            // The callback captures the created MenuScreen, so later asserts can compare that
            // exact instance.
            ui.screenManager.PushScreen<MenuScreen>(s => menu = s);
            ui.screenManager.PushScreen<ShopScreen>(null);
            Assert.IsType<ShopScreen>(ui.screenManager.Top);
            // Pushing a screen deactivates the one beneath it but keeps it on the stack.
            Assert.False(menu.gameObject.activeSelf);

            player.Execute("key Escape");
            // The wait gives the popped ShopScreen time to be removed before the test checks that
            // it no longer exists.
            player.Execute("wait 0.1");
            Assert.Same(menu, ui.screenManager.Top);
            Assert.True(menu.gameObject.activeSelf);
            Assert.Null(Object.FindObjectOfType<ShopScreen>());

            // With only one screen left, Escape leaves it in place.
            player.Execute("key Escape");
            Assert.Same(menu, ui.screenManager.Top);

            ui.screenManager.PushScreen<ShopScreen>(null);
            ui.screenManager.PushScreen<MenuScreen>(null);
            // MenuScreen is already on the stack, so pushing it again brings that same instance
            // back to the top instead of creating a new one.
            Assert.Same(menu, ui.screenManager.Top);
            // ClearStack empties the stack, and after the wait the screen objects are gone too.
            ui.ClearStack();
            player.Execute("wait 0.1");
            Assert.Null(ui.screenManager.Top);
            Assert.Null(Object.FindObjectOfType<MenuScreen>());
        }

        [Fact]
        public void APopupClosesThroughItsHideAction() {
            UIController ui = NewUI(out HeadlessPlayer player);
            int asked = 0;
            OkPopup popup = ui.otherPopupManager.CreatePopup<OkPopup>();
            popup.Show("Title", "Message", "OK", hide => asked++);
            Assert.Contains("UIController/popupsHolder/OkPopup/messageLabel \"Message\"", player.Screen());

            // Both a tap on hideObject and Escape call the hide action, so asked reaches 2. The
            // callback never calls hide, so the popup stays visible and on top.
            player.Execute("tap hideObject");
            player.Execute("key Escape");
            Assert.Equal(2, asked);
            Assert.True(popup.gameObject.activeSelf);
            Assert.Same(popup, ui.otherPopupManager.Top);

            // This callback calls hide(), so one Escape both counts, making asked 3, and closes
            // the popup.
            popup.Show("Title", "Message", "OK", hide => { asked++; hide(); });
            player.Execute("key Escape");
            Assert.Equal(3, asked);
            Assert.False(popup.gameObject.activeSelf);
            Assert.Null(ui.otherPopupManager.Top);
        }

        [Fact]
        public void TheBlockerTakesInputUntilItIsLowered() {
            UIController ui = NewUI(out HeadlessPlayer player);
            ui.screenManager.PushScreen<MenuScreen>(null);
            ui.screenManager.PushScreen<ShopScreen>(null);
            int clicks = 0;
            ui.otherPopupManager.ActivateBlocker(true, true, true, () => clicks++);
            player.Execute("wait 0.3");
            UIInputBlocker blocker = Object.FindObjectOfType<UIInputBlocker>();
            Assert.True(ui.otherPopupManager.IsBlocking);
            Assert.NotNull(Object.FindObjectOfType<SpinnerModule>());

            // The blocker receives the tap once and swallows Escape, so ShopScreen stays on top.
            player.Execute("tap UIInputBlocker");
            player.Execute("key Escape");
            Assert.Equal(1, clicks);
            Assert.IsType<ShopScreen>(ui.screenManager.Top);

            // Once the blocker is lowered and deactivated, Escape pops back to MenuScreen.
            ui.otherPopupManager.ActivateBlocker(false);
            player.Execute("wait 0.2");
            Assert.False(blocker.gameObject.activeSelf);
            player.Execute("key Escape");
            Assert.IsType<MenuScreen>(ui.screenManager.Top);
        }
    }
}
