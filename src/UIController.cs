using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's UI, one object kept across scenes: the screen stack, the popups with the input
/// blocker and the fade, the global modules, the slide-ins and the menu's 3D cameras. Its parts are
/// nested types, as the callers name them (UIController.ScreenManager.UIScreen and the like). The
/// back key goes to the top popup, else to the top screen, unless input is blocked.
/// </summary>
public class UIController : MonoBehaviour
{
    public static UIController instance;

    public ScreenManager screenManager;
    public OtherPopUpManager otherPopupManager;
    public GlobalModuleManager globalModuleManager;
    public SlideInManager slideInsManager;

    public Camera camera3DMid;
    public Camera camera2DBack;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !otherPopupManager.IsBlocking)
        {
            UIModule top = otherPopupManager.Top ?? screenManager.Top;
            if (top != null)
            {
                top.OnBackPressed(true);
            }
        }
    }

    public void SetCamerasActive(bool active)
    {
        camera3DMid.gameObject.SetActive(active);
        camera2DBack.gameObject.SetActive(active);
    }

    /// <summary>
    /// Removes every screen and popup. With keepActive false the menu is also put away for a match:
    /// its cameras and this object are turned off, and the code that ends the match turns them on.
    /// </summary>
    public void ClearStack(bool keepActive = true)
    {
        screenManager.ClearStack();
        otherPopupManager.ClearStack();
        if (!keepActive)
        {
            SetCamerasActive(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates ahead of their first use the modules that every screen needs (blocker and fade).
    /// </summary>
    public void Preload()
    {
        otherPopupManager.Preload();
    }

    public class UIModule : MonoBehaviour
    {
        /// <summary>
        /// Runs once, right after the module is created.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// The callback runs once the module is shown.
        /// </summary>
        public virtual void Show(Action callback = null)
        {
            gameObject.SetActive(true);
            callback.SafeInvoke();
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The back key; removeFromStack false asks the module to stay where it is.
        /// </summary>
        public virtual void OnBackPressed(bool removeFromStack)
        {
            if (removeFromStack)
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// A backdrop driven by its tweens.
    /// </summary>
    public class UiSplash : UIModule
    {
        /// <summary>
        /// Puts every tween of the splash at this point of its animation (0 start, 1 end).
        /// </summary>
        public void SetFactor(float factor)
        {
            foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
            {
                tween.tweenFactor = factor;
                tween.Sample(factor, false);
            }
        }

        /// <summary>
        /// Plays the tweens of this group forward together; the callback runs when the last one ends.
        /// </summary>
        public void PlayParallelForward(int group, Action onFinished)
        {
            List<UITweener> tweens = new List<UITweener>(GetComponentsInChildren<UITweener>()).FindAll(t => t.tweenGroup == group);
            int left = tweens.Count;
            if (left == 0)
            {
                onFinished.SafeInvoke();
                return;
            }
            foreach (UITweener tween in tweens)
            {
                UITweener t = tween;
                EventDelegate done = null;
                done = new EventDelegate(() =>
                {
                    t.RemoveOnFinished(done);
                    if (--left == 0)
                    {
                        onFinished.SafeInvoke();
                    }
                });
                t.AddOnFinished(done);
                t.ResetToBeginning();
                t.PlayForward();
            }
        }
    }

    /// <summary>
    /// The screens, one above the other; only the top one is shown.
    /// </summary>
    [Serializable]
    public class ScreenManager
    {
        [SerializeField] private GameObject screensHolder;

        private readonly List<UIScreen> _stack = new List<UIScreen>();

        public UIScreen Top
        {
            get { return _stack.Count > 0 ? _stack[_stack.Count - 1] : null; }
        }

        /// <summary>
        /// Shows a new screen of this type on top, or goes back to the one in the stack (the screens
        /// above it are closed). onShown gets the screen once it is shown.
        /// </summary>
        public void PushScreen<T>(Action<T> onShown) where T : UIScreen
        {
            T screen = (T)_stack.Find(s => s.GetType() == typeof(T));
            if (screen != null)
            {
                while (Top != screen)
                {
                    Close(Top);
                }
            }
            else
            {
                screen = UIScreen.CreateModule<T>(screensHolder);
                if (Top != null)
                {
                    Top.Hide();
                }
                _stack.Add(screen);
            }
            screen.Show(() => onShown.SafeInvoke(screen));
        }

        /// <summary>
        /// Closes the top screen and shows the one below; the last screen stays.
        /// </summary>
        public void Back()
        {
            if (_stack.Count > 1)
            {
                Close(Top);
                Top.Show();
            }
        }

        public void ClearStack()
        {
            while (Top != null)
            {
                Close(Top);
            }
        }

        private void Close(UIScreen screen)
        {
            _stack.Remove(screen);
            screen.Hide();
            Destroy(screen.gameObject);
        }

        public class UIScreen : UIModule
        {
            /// <summary>
            /// Creates a module under parent from its prefab (Resource gives the path by its type,
            /// named prefabName or after the type) and runs its Init.
            /// </summary>
            public static T CreateModule<T>(GameObject parent, string prefabName = null) where T : UIModule
            {
                GameObject prefab = Resource.LoadPrefabForType<T>(prefabName);
                GameObject go = prefab != null ? parent.AddChild(prefab) : parent.AddChild();
                go.name = prefab != null ? prefab.name : prefabName ?? typeof(T).Name;
                if (parent != null)
                {
                    go.SetLayerRecursively(parent.layer);
                }
                T module = go.GetOrAddComponent<T>();
                module.Init();
                return module;
            }

            public override void OnBackPressed(bool removeFromStack)
            {
                if (removeFromStack)
                {
                    instance.screenManager.Back();
                }
            }
        }
    }

    /// <summary>
    /// The popups over the screens (each kind made once and shown again), the input blocker and the
    /// fade. The back key closes the top popup through its hide action.
    /// </summary>
    [Serializable]
    public class OtherPopUpManager
    {
        [SerializeField] private GameObject popupsHolder;
        [SerializeField] private GameObject blockerHolder;
        [SerializeField] private GameObject fadeHolder;

        private readonly Dictionary<string, UIModule> _popups = new Dictionary<string, UIModule>();
        private readonly List<UIModule> _shown = new List<UIModule>();
        private UIInputBlocker _blocker;
        private FadeBackground _fade;
        private bool _blocking;

        public UIModule Top
        {
            get { return _shown.Count > 0 ? _shown[_shown.Count - 1] : null; }
        }

        /// <summary>
        /// True while the blocker or a fade covers the screen.
        /// </summary>
        public bool IsBlocking
        {
            get { return _blocking || (_fade != null && _fade.gameObject.activeSelf); }
        }

        public T CreatePopup<T>(string prefabName = null) where T : UIModule
        {
            string key = typeof(T).Name + "/" + prefabName;
            UIModule popup;
            if (!_popups.TryGetValue(key, out popup) || popup == null)
            {
                popup = ScreenManager.UIScreen.CreateModule<T>(popupsHolder, prefabName);
                popup.gameObject.SetActive(false);
                _popups[key] = popup;
            }
            popup.transform.SetAsLastSibling();
            return (T)popup;
        }

        public void ActivateBlocker(bool on = true, bool spinner = true, bool background = true, Action click = null)
        {
            _blocking = on;
            if (on)
            {
                Blocker.Show(spinner, background, click);
            }
            else if (_blocker != null && _blocker.gameObject.activeSelf)
            {
                _blocker.Hide();
            }
        }

        /// <summary>
        /// Fades the UI in to a colour (black by default) with an optional message; onFullyFaded gets
        /// the fade-out and must call it; onFadeOutDone runs when the fade has gone.
        /// </summary>
        public void FadeUI(float duration, Action<Action> onFullyFaded, Color color = default(Color), Action onFadeOutDone = null, string message = null)
        {
            Fade.FadeInAnimation(duration, color, message, onFullyFaded, onFadeOutDone);
        }

        public ErrorPopup CreateErrorPopup(string title, string message, string hideText, Action<Action> hideAction = null, string errorCode = null)
        {
            ErrorPopup popup = CreatePopup<ErrorPopup>();
            popup.Show(title, message, hideText, hideAction, errorCode);
            return popup;
        }

        /// <summary>
        /// Tells whether the player holds the amount; notEnough runs first when not.
        /// </summary>
        public void ValidateIfNotEnoughCurrency(int amount, GameCurrencyConstants currency, Action<bool> onResult, Action notEnough = null)
        {
            bool valid = Owned(currency) >= amount;
            if (!valid)
            {
                notEnough.SafeInvoke();
            }
            onResult.SafeInvoke(valid);
        }

        /// <summary>
        /// With the currency at hand, asks to confirm the purchase; without, offers a pack of the
        /// currency from the store. onCancel runs when the player declines.
        /// </summary>
        public void ConfirmPurchaseWrapper(bool valid, string productName, int price, GameCurrencyConstants currency, Action onConfirm, Action onCancel = null)
        {
            if (valid)
            {
                CreatePopup<ConfirmPurchasePopup>().Show(productName, price, currency, hide =>
                {
                    hide();
                    onConfirm.SafeInvoke();
                }, hide =>
                {
                    hide();
                    onCancel.SafeInvoke();
                });
                return;
            }
            int missing = price - Owned(currency);
            ActivateBlocker();
            GameManager.instance.PlayerProfile.FetchProducts((result, products) =>
            {
                ActivateBlocker(false);
                ShopProducts.CurrencyPack pack = result == DownloadResult.Success ? PackFor(products, currency, missing) : null;
                if (pack == null)
                {
                    CreateErrorPopup(Strings.Get(StringID.ERROR_POPUP_NOT_ENOUGH_CURRENCY_TITLE), Strings.Get(StringID.ERROR_POPUP_NOT_ENOUGH_CURRENCY_BODY),
                        Strings.Get(StringID.ERROR_POPUP_NOT_ENOUGH_CURRENCY_OK), hide =>
                        {
                            hide();
                            onCancel.SafeInvoke();
                        });
                    return;
                }
                CreatePopup<NotEnoughCurrencyPopup>().Show(missing, currency, pack, hide =>
                {
                    hide();
                    ActivateBlocker();
                    GameManager.instance.PlayerProfile.Purchase(pack, (purchase, player) =>
                    {
                        ActivateBlocker(false);
                        purchase.ValidateFailure().ValidateTimeOut().ValidateCouldNotConnect().ValidateUpdateTheApp().ValidateServerRunningOldVersion();
                    });
                }, hide =>
                {
                    hide();
                    onCancel.SafeInvoke();
                });
            });
        }

        /// <summary>
        /// What the box may hold, from its shop data.
        /// </summary>
        public void CreateMysteryBoxRewardsPopup(ShopMiscContainer.MiscListAdapter.AncientBoxContainer box)
        {
            CreatePopup<MysteryBoxRewardsPopup>().Show(box.box.localizedName, box.property.Icon, Strings.Get(StringID.MYSTERYBOX_REWARDS_POPUP_DESCRIPTION),
                box.box.ChanceRewards, box.box.GuaranteedRewards);
        }

        public void CreateUpgradeAncientPopup(AncientUnitSelection ancient, Action<Action> purchaseAction, Action<Action> hideAction)
        {
            CreatePopup<UpgradeAncientPopup>().Show(ancient, purchaseAction, hideAction);
        }

        /// <summary>
        /// It tells of an ancient that the tokens unlock, so it closes once none is left to unlock.
        /// </summary>
        public void CreateAncientUnlockPopup(string title, string message, string okText, Action<Action> hideAction)
        {
            OkPopup popup = CreatePopup<OkPopup>("AncientUnlockPopup");
            popup.Show(title, message, okText, hideAction);
            popup.DelayUntilCondition(() => !GameManager.instance.TutorialManager.ShouldShowAncientUnlockNotification(), popup.Hide);
        }

        public void CreateMysteryBoxClaimPopup(string title, string message, string okText, Action<Action> hideAction)
        {
            CreatePopup<OkPopup>("MysteryBoxClaimPopup").Show(title, message, okText, hideAction);
        }

        /// <summary>
        /// Brings the objects above the tutorial overlay; the function returned puts them back and
        /// gives them to the caller.
        /// </summary>
        public Func<Transform[]> CreateTutorialHighlightPopup(Transform[] objectsToShow)
        {
            UITutorialHighlight highlight = CreatePopup<UITutorialHighlight>();
            highlight.Show(objectsToShow);
            Shown(highlight);
            return () =>
            {
                highlight.Hide();
                Hidden(highlight);
                return objectsToShow;
            };
        }

        /// <summary>
        /// The daily challenge's reward: the no button claims it, the yes button claims it doubled.
        /// </summary>
        public ConfirmationPopup CreateDailyChallengePopup(DailyChallenge challenge, Action<Action> claimAction, Action<Action> claimDoubleAction)
        {
            ConfirmationPopup popup = CreatePopup<ConfirmationPopup>("DailyChallengePopup");
            popup.Show(Strings.Get(StringID.DAILY_CHALLENGE_TITLE), string.Empty, Strings.Get(StringID.DAILY_CHALLENGE_DOUBLE_UP),
                Strings.Get(StringID.DAILY_CHALLENGE_CLAIM), claimDoubleAction, claimAction);
            return popup;
        }

        public void CreateConfirmSkipTutorialPopUp(Action<Action> yesAction)
        {
            CreatePopup<ConfirmationPopup>("ConfirmSkipTutorialPopup").Show(Strings.Get(StringID.TUTORIAL_SKIP), Strings.Get(StringID.TUTORIAL_SKIP_DESCRIPTION),
                Strings.Get(StringID.INGAME_SURRENDER_DIALOG_BUTTON_YES), Strings.Get(StringID.INGAME_SURRENDER_DIALOG_BUTTON_NO), yesAction);
        }

        internal void Preload()
        {
            _ = Blocker;
            _ = Fade;
        }

        internal void ClearStack()
        {
            foreach (UIModule popup in _shown.ToArray())
            {
                popup.Hide();
            }
            _shown.Clear();
            ActivateBlocker(false);
        }

        private UIInputBlocker Blocker
        {
            get { return _blocker != null ? _blocker : _blocker = Inactive(ScreenManager.UIScreen.CreateModule<UIInputBlocker>(blockerHolder)); }
        }

        private FadeBackground Fade
        {
            get { return _fade != null ? _fade : _fade = Inactive(ScreenManager.UIScreen.CreateModule<FadeBackground>(fadeHolder)); }
        }

        private static T Inactive<T>(T module) where T : UIModule
        {
            module.gameObject.SetActive(false);
            return module;
        }

        private void Shown(UIModule popup)
        {
            _shown.Remove(popup);
            _shown.Add(popup);
        }

        private void Hidden(UIModule popup)
        {
            _shown.Remove(popup);
        }

        private static int Owned(GameCurrencyConstants currency)
        {
            int owned;
            GameManager.instance.PlayerProfile.Model.currency.TryGetValue(currency, out owned);
            return owned;
        }

        /// <summary>
        /// The smallest pack that pays out what is missing, else the biggest one of the currency.
        /// </summary>
        private static ShopProducts.CurrencyPack PackFor(ShopProducts products, GameCurrencyConstants currency, int missing)
        {
            ShopProducts.CurrencyPack best = null;
            foreach (ShopProducts.CurrencyPack pack in products.CurrencyPacks)
            {
                if (!pack.currencyRewards.ContainsKey(currency))
                {
                    continue;
                }
                int amount = pack.currencyRewards[currency].Amount;
                int bestAmount = best != null ? best.currencyRewards[currency].Amount : 0;
                if (best == null || (bestAmount < missing ? amount > bestAmount : amount >= missing && amount < bestAmount))
                {
                    best = pack;
                }
            }
            return best;
        }

        public class Popup : UIModule
        {
            /// <summary>
            /// ModalBlock: while shown, only this top popup takes clicks.
            /// </summary>
            public enum ModalState
            {
                ModalBlock
            }

            /// <summary>
            /// Gets Hide when the popup is asked to close and decides whether and when to call it.
            /// </summary>
            protected Action<Action> HideAction = hide => hide();

            public ModalState modalState { get; private set; }

            public void Show(bool scaleIn, ModalState modalState)
            {
                this.modalState = modalState;
                instance.otherPopupManager.Shown(this);
                transform.localScale = Vector3.one;
                Show((Action)null);
                if (scaleIn)
                {
                    this.Delay(0.2f, () => transform.localScale = Vector3.one, f => transform.localScale = Vector3.one * f);
                }
            }

            public override void Hide()
            {
                base.Hide();
                instance.otherPopupManager.Hidden(this);
            }

            public void HideWithAction()
            {
                HideAction(Hide);
            }

            public override void OnBackPressed(bool removeFromStack)
            {
                if (removeFromStack)
                {
                    HideWithAction();
                }
            }
        }
    }

    [Serializable]
    public class GlobalModuleManager
    {
        /// <summary>
        /// A shared building block of the UI (banners, backgrounds ...) under parent.
        /// </summary>
        public T CreateGlobalModule<T>(GameObject parent, string name = null) where T : UIModule
        {
            return ScreenManager.UIScreen.CreateModule<T>(parent, name);
        }

        public class GlobalUIModule : UIModule
        {
        }
    }

    [Serializable]
    public class SlideInManager
    {
        [SerializeField] private GameObject slideInsHolder;

        private Slidein_DailyChallenge _dailyChallenge;

        public void CreateDailyChallengeSlideIn(RewardBranch rewards)
        {
            if (_dailyChallenge == null)
            {
                _dailyChallenge = ScreenManager.UIScreen.CreateModule<Slidein_DailyChallenge>(slideInsHolder);
                _dailyChallenge.gameObject.SetActive(false);
            }
            _dailyChallenge.Show(rewards);
        }

        /// <summary>
        /// A notice that slides in over everything and goes again after showTime seconds.
        /// </summary>
        public class UISlideIn : UIModule
        {
            [SerializeField] private float showTime = 3f;

            private Action<bool> _stopper;

            public override void Show(Action callback = null)
            {
                base.Show(callback);
                _stopper.SafeInvoke(false);
                _stopper = this.Delay(showTime, Hide);
            }
        }
    }

    /// <summary>
    /// Named only by a using of UITutorialHighlight.
    /// </summary>
    public static class UIObjectsGenerator
    {
    }
}
