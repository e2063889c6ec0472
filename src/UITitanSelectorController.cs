using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The titan selector screen. It drives the 3D carousel (TitanSelectorController) from the swipe
/// panel and the page dots, and shows for the titan in the centre its info panel, its skin buttons
/// and what can be done with it: buy the titan, buy the previewed skin, or select both. Every
/// change goes to the server through the player profile, and the screen redraws from the profile
/// when it reports a changed titan selection.
/// </summary>
public class UITitanSelectorController : UIController.ScreenManager.UIScreen
{
    [SerializeField]
    private TitanSelectorController _titanSelector;
    [SerializeField]
    private TSScrollablePanelController _scrollablePanel;
    [SerializeField]
    private UITSInfoPanelController _infoPanel;
    [SerializeField]
    private UITSPageDotManager _pageDots;
    [SerializeField]
    private UITitanSkinSelectorButtonManager _skinButtons;
    [SerializeField]
    private GameObject _backButton;
    [SerializeField]
    private GameObject _skinsButton;
    [SerializeField]
    private GameObject _selectButton;
    [SerializeField]
    private UILabel _selectButtonLabel;
    [SerializeField]
    private UIMappings.ListOfButtonList _buyButtons;
    [SerializeField]
    private UILabel _unlockToBuyLabel;
    [SerializeField]
    private float _cameraZoomDuration = 0.5f;

    /// <summary>
    /// Set by the screen that opens this one; it runs before and after each purchase, so pending
    /// rewards (the spent price among them) are shown and applied.
    /// </summary>
    public Action OnCelebrationFlowCheck;

    private TitanSelectorSlotController _centredSlot;
    private bool _dragging;
    private bool _shown;

    public override void Init()
    {
        base.Init();
        _titanSelector.Init();
        _skinButtons.Init(this);
        _pageDots.OnClickPageDot += _titanSelector.OnClickSetTitan;
        _selectButtonLabel.text = Strings.Get(StringID.TITAN_SELECTOR_SELECT_TEXT);
        _unlockToBuyLabel.text = Strings.Get(StringID.TITAN_SELECTOR_UNLOCK_TO_BUY);
        UIEventListener.Get(_backButton).onClick = go => Back();
        UIEventListener.Get(_skinsButton).onClick = go => _skinButtons.ToggleSkinButtons();
        UIEventListener.Get(_selectButton).onClick = go => SelectCentredTitan();
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged += TitanSelectionChanged;
    }

    private void OnDestroy()
    {
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged -= TitanSelectionChanged;
    }

    /// <summary>
    /// The carousel builds one slot per titan, centred on the selected one; the swipe panel then
    /// measures drags at the distance of the slots.
    /// </summary>
    public override void Show(Action callback)
    {
        base.Show(null);
        _centredSlot = null;
        _titanSelector.Show(() =>
        {
            _scrollablePanel.Init(_titanSelector.worldCamera, _titanSelector.slotControllers[0].transform.parent);
            _pageDots.Init(_titanSelector.slotControllers);
            _pageDots.Show();
            _titanSelector.CameraZoomIn(_cameraZoomDuration);
            _shown = true;
            callback.SafeInvoke();
        }, () => OnCelebrationFlowCheck.SafeInvoke());
    }

    /// <summary>
    /// The slots, dots and skin buttons are destroyed, so the next Show builds them afresh.
    /// </summary>
    public override void Hide()
    {
        _shown = false;
        _skinButtons.DeactivateSkinSelection();
        _infoPanel.Hide();
        _pageDots.CleanUp();
        if (_titanSelector.slotControllers != null)
        {
            foreach (TitanSelectorSlotController slot in _titanSelector.slotControllers)
            {
                Destroy(slot.gameObject);
            }
        }
        _centredSlot = null;
        base.Hide();
    }

    public override void OnBackPressed(bool removeFromStack)
    {
        Back();
    }

    /// <summary>
    /// Called by the skin buttons. False while the centred model is still loading, so the button
    /// frames stay as they were.
    /// </summary>
    public bool SkinButtonClicked(TitanData titanData, TitanSkinData skinData)
    {
        if (!_titanSelector.OnClickSetSkin(titanData, skinData))
        {
            return false;
        }
        _infoPanel.SetMasteryForSkinSelection(skinData, titanData);
        _infoPanel.SetSkinName();
        UpdateButtons();
        return true;
    }

    /// <summary>
    /// A drag moves the carousel by the finger's movement; the release lets it glide to a slot.
    /// The titan in the centre counts once the carousel is no longer dragged.
    /// </summary>
    private void Update()
    {
        if (!_shown)
        {
            return;
        }

        if (_scrollablePanel.isDragging)
        {
            Vector3 delta = _scrollablePanel.worldDelta;
            _scrollablePanel.ResetLastWorldPosition();
            _titanSelector.Move(delta);
            _dragging = true;
        }
        else if (_dragging)
        {
            _dragging = false;
            _titanSelector.Decelerate();
        }

        _titanSelector.ManualUpdate();

        TitanSelectorSlotController centred = _titanSelector.isMoving ? null : _titanSelector.GetActiveTitanSlotController();
        if (centred != _centredSlot)
        {
            _centredSlot = centred;
            ShowCentredTitan();
        }
    }

    private void ShowCentredTitan()
    {
        _skinButtons.DeactivateSkinSelection();
        _infoPanel.Hide();
        if (_centredSlot == null)
        {
            _selectButton.SetActive(false);
            _unlockToBuyLabel.enabled = false;
            _buyButtons.Populate(new Dictionary<GameCurrencyConstants, int>(), null);
            return;
        }
        _infoPanel.Show(_centredSlot);
        _skinButtons.ActivateSkinSelection(_centredSlot);
        UpdateButtons();
    }

    /// <summary>
    /// An unowned titan offers its prices, an owned titan an unowned skin's prices, and an owned
    /// skin the select button unless it is already the selection. Nothing priced reads "unlock to
    /// buy".
    /// </summary>
    private void UpdateButtons()
    {
        if (_centredSlot == null)
        {
            return;
        }
        LocalPlayer player = GameManager.instance.PlayerProfile.Model;
        TitanData titanData = _centredSlot.titanData;
        TitanSkinData skinData = _centredSlot.modelController.titanSkinData;
        bool ownsTitan = player.OwnedTitans.ContainsKey(titanData);
        bool ownsSkin = ownsTitan && player.OwnedTitans[titanData].OwnedSkins.FindIndex(x => x.skin == skinData) >= 0;
        Dictionary<GameCurrencyConstants, int> prices = new Dictionary<GameCurrencyConstants, int>();

        if (!ownsTitan)
        {
            prices = titanData.prices;
            _buyButtons.Populate(prices, (currency, price) => Purchase(titanData.localizedName, price, currency,
                done => GameManager.instance.PlayerProfile.PurchaseTitan(titanData, currency, done)));
        }
        else if (!ownsSkin)
        {
            prices = skinData.prices;
            _buyButtons.Populate(prices, (currency, price) => Purchase(skinData.localizedName, price, currency,
                done => GameManager.instance.PlayerProfile.PurchaseOutfit(titanData, skinData, currency, done)));
        }
        else
        {
            _buyButtons.Populate(prices, null);
        }

        _selectButton.SetActive(ownsSkin && (player.SelectedTitan.Titan.titanData != titanData || player.OwnedTitans[titanData].SelectedSkinInfo.skin != skinData));
        _unlockToBuyLabel.enabled = !ownsSkin && prices.Count == 0;
    }

    private void Purchase(string itemName, int price, GameCurrencyConstants currency, Action<Action<DownloadResult, LocalPlayer>> purchase)
    {
        UIController.instance.otherPopupManager.ValidateIfNotEnoughCurrency(price, currency, valid =>
        {
            OnCelebrationFlowCheck.SafeInvoke();
            UIController.instance.otherPopupManager.ConfirmPurchaseWrapper(valid, itemName, price, currency, () =>
            {
                UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
                purchase((result, player) =>
                {
                    UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
                    Report(result, () =>
                    {
                        _titanSelector.ShowCelebration();
                        OnCelebrationFlowCheck.SafeInvoke();
                        UpdateButtons();
                    });
                });
            });
        });
    }

    /// <summary>
    /// Selects the centred titan, then the previewed skin as its outfit.
    /// </summary>
    private void SelectCentredTitan()
    {
        TitanSelectorSlotController slot = _centredSlot;
        TitanData titanData = slot.titanData;
        TitanSkinData skinData = slot.modelController.titanSkinData;
        TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play();
        UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
        GameManager.instance.PlayerProfile.SelectTitan(titanData, (result, player) =>
        {
            if (result != DownloadResult.Success)
            {
                UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
                Report(result, null);
                return;
            }
            GameManager.instance.PlayerProfile.SelectOutfits(new Dictionary<TitanData, TitanSkinData> { { titanData, skinData } }, (outfitResult, outfitPlayer) =>
            {
                UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
                Report(outfitResult, () =>
                {
                    // The slot now returns to the chosen skin when the carousel moves on.
                    slot.startingSkin = skinData;
                    TitanSelectionChanged(outfitPlayer.SelectedTitan);
                });
            });
        });
    }

    private static void Report(DownloadResult result, Action onSuccess)
    {
        result.ValidateSuccess(onSuccess)
            .ValidateFailure(null)
            .ValidateTimeOut(null)
            .ValidateCouldNotConnect(null)
            .ValidateUpdateTheApp()
            .ValidateServerRunningOldVersion(null);
    }

    private void TitanSelectionChanged(TitanSelection selection)
    {
        _pageDots.UpdateAvailabilityColor();
        _skinButtons.UpdateLockedIcons();
        if (_centredSlot != null)
        {
            _infoPanel.SetMasteryForSkinSelection(_centredSlot.modelController.titanSkinData, _centredSlot.titanData);
        }
        UpdateButtons();
    }

    /// <summary>
    /// Back to the front screen under a fade, as the ancient units screen goes back.
    /// </summary>
    private void Back()
    {
        TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play();
        UIController.instance.otherPopupManager.FadeUI(0.5f, fadeout =>
        {
            UIController.instance.screenManager.PushScreen<FrontScreen>(controller =>
            {
                fadeout();
            });
        });
    }
}
