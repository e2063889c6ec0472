/*
 * A modal profile popup with an upgrades tab and a level-up rewards tab, covered by a locked
 * overlay until the tutorial is completed. Awake pairs each tab button with the action that shows
 * its content and sends button presses to ButtonClicked. Show opens the popup, sets up the
 * upgrades container, toggles the overlay, then selects the first tab. Show and ButtonClicked both
 * pass the selected button to SetLockedText, which updates the upgrade badge and the overlay
 * wording for that tab.
 */
using UnityEngine;
using JetBrains.Annotations;

public class ProfilePopup : FrontScreenPopup
{
    [SerializeField]
    private UISprite _notificationBadgeUpgrades;
    [SerializeField]
    private AbstractUIButtonStateHandler _btnStateHandlerUpgrades;
    [SerializeField]
    private AbstractUIButtonStateHandler _btnStateHandlerLevelUp;
    [SerializeField]
    private OverviewContainer _upgradesContainer;
    [SerializeField]
    private GameObject _levelUpRewardsContainer;
    [SerializeField]
    private GameObject _lockedOverlay;
    [SerializeField]
    private UILabel _lockedOverlayTitle;
    [SerializeField]
    private UILabel _lockedOverlayText;
    private UITabGroup _uiTabGroup;
    [UsedImplicitly]
    void Awake()
    {
        // Tab order matters: index 0 is upgrades and index 1 is level-up, and Show selects index
        // 0.
        _uiTabGroup = new UITabGroup(
            new UITabGroup.TabViewData(_btnStateHandlerUpgrades.Button, _upgradesContainer.Show),
            new UITabGroup.TabViewData(_btnStateHandlerLevelUp.Button, _levelUpRewardsContainer.SetActive));

        _uiTabGroup.OnButtonPressed += ButtonClicked;

        _btnStateHandlerUpgrades.Label.text = Strings.Get(StringID.PROFILE_POPUP_UPGRADES_TAB);
        _btnStateHandlerLevelUp.Label.text = Strings.Get(StringID.PROFILE_POPUP_LEVEL_UP_REWARDS_TAB);

        _upgradesContainer.gameObject.SetActive(true);
        _levelUpRewardsContainer.SetActive(true);
    }
    public void Show(System.Action CheckCelebrationFlow, System.Action<System.Action> hideAction = null)
    {
        Show(hideAction, false, UIController.OtherPopUpManager.Popup.ModalState.ModalBlock);
        _upgradesContainer.SetUp(CheckCelebrationFlow);
        // The overlay state has to be set before SetLockedText runs, because SetLockedText leaves
        // the overlay text alone whenever the overlay is inactive.
        _lockedOverlay.SetActive(!GameManager.instance.PlayerProfile.Model.TutorialCompleted);
        SetLockedText(_uiTabGroup.SetButtonAtIndexActive(0));
    }

    private void ButtonClicked(UIButton sender)
    {
        SetLockedText(sender);
        TitanAudioManager.GetMainMenuAudio().uiButtonTab.Play(0f);
    }

    private void SetLockedText(UIButton button)
    {
        // The badge is shown only when a tab other than upgrades is selected and the tutorial
        // manager asks for it. It is set before the early return so it updates even without the
        // overlay.
        _notificationBadgeUpgrades.enabled = button != _btnStateHandlerUpgrades.Button && GameManager.instance.TutorialManager.ShouldDisplayShowUpgradeNotification();

        if (!_lockedOverlay.activeSelf)
        {
            return;
        }

        if (button == _btnStateHandlerUpgrades.Button)
        {
            _lockedOverlayTitle.text = Strings.Get(StringID.UPGRADES_TUTORIAL_LOCK_TITLE);
            _lockedOverlayText.text = Strings.Get(StringID.UPGRADES_TUTORIAL_LOCK_TEXT);
        } else if (button == _btnStateHandlerLevelUp.Button) {
            _lockedOverlayTitle.text = Strings.Get(StringID.LEVEL_UP_REWARDS_LOCK_TITLE);
            _lockedOverlayText.text = Strings.Get(StringID.LEVEL_UP_REWARDS_LOCK_TEXT);
        }
        else
        {
            // A button matching neither tab clears both overlay labels.
            _lockedOverlayTitle.text = string.Empty;
            _lockedOverlayText.text = string.Empty;
        }
    }
}
