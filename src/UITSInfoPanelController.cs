/*
 * Drives a slide-in panel that shows a titan's name, special power, unique units and the
 * island-mastery progress of one of its skins, and lets the player claim or buy that island
 * unlock. Show binds the panel to a slot controller, fills the content and tweens the panel to its
 * resting position. SetSkinMasteryUI is the shared refresh point, reached from Show, from skin
 * selection and after a successful unlock. Localised labels and the Info/Mastery tab group are set
 * up in Awake, so Awake must run before Show or Hide.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JetBrains.Annotations;
using UnityEngine;

public class UITSInfoPanelController : MonoBehaviour
{
    [SerializeField] private AbstractUIButtonStateHandler _btnStateHandlerInfo;
    [SerializeField] private AbstractUIButtonStateHandler _btnStateHandlerMastery;

    [SerializeField] private GameObject _infoContainer;
    [SerializeField] private GameObject _masteryContainer;

    //Holders
    [SerializeField] private GameObject _notAvailableHolder;
    [SerializeField] private UILabel _labelNotAvailableTitle;
    [SerializeField] private UILabel _labelNotAvailableInfo;

    [SerializeField] private GameObject _availableHolder;
    [SerializeField] private UILabel _availableTitle;
    [SerializeField] private UILabel _availableText;

    [SerializeField] private UISprite _masteryButtonBadge;

    [SerializeField]
    private Vector3 offset;

    [SerializeField]
    private UILabel labelTitanName;
    [SerializeField]
    private UILabel labelPowerTitle;
    [SerializeField]
    private UILabel labelPowerDescription;
    [SerializeField]
    private UILabel[] labelSpecialUnits;
    [SerializeField]
    private UI2DSprite spriteTitanPower;
    [SerializeField]
    private UI2DSprite[] spriteUniqueUnits;

    [SerializeField] private UIMappings.ListOfButtonList _buttonListUnlock;
    [SerializeField] private UILabel _buttonUnlockLabel;
    [SerializeField] private GameObject _buttonUnlocked;
    [SerializeField] private GameObject _buttonClaim;
    [SerializeField] private UILabel _buttonUnlockedText;
    [SerializeField] private UILabel _buttonClaimText;
    [SerializeField] private UISlider _progressSlider;
    [SerializeField] private UILabel _sliderLabel;

    [SerializeField] private UI2DSprite _islandIcon;

    private Vector3 orgPosition;

    private bool isShown;

    private StringBuilder stringBuilder;
    private TitanSelectorSlotController _titanSlotController;

    /// <summary>
    /// Switches between the Info and Mastery containers by toggling their active state as the
    /// selected tab button changes.
    /// </summary>
    private UITabGroup _tabGroup;

    /// <summary>
    /// Copied from the slot controller on the first Show and fired around purchases and after a
    /// successful unlock.
    /// </summary>
    private Action OnCelebrate;

    [UsedImplicitly]
    private void Awake()
    {
        // The scene position counts as the shown position; Hide moves the panel away by offset
        // from here.
        orgPosition = transform.localPosition;
        stringBuilder = new StringBuilder();

        _tabGroup = new UITabGroup(new UITabGroup.TabViewData(_btnStateHandlerInfo.Button, val => _infoContainer.SetActive(val)),
            new UITabGroup.TabViewData(_btnStateHandlerMastery.Button, val => _masteryContainer.SetActive(val)));

        _btnStateHandlerInfo.Label.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_INFO);
        _btnStateHandlerMastery.Label.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_MASTERY);

        _labelNotAvailableTitle.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_NOT_AVAILABLE);
        _labelNotAvailableInfo.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_NOT_AVAILABLE_INFO);

        _buttonUnlockLabel.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_UNLOCK_BUTTON);
        _buttonUnlockedText.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_UNLOCKED);
        _availableTitle.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_TITLE);
        _buttonClaimText.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_UNLOCK_BUTTON);
    }

    public void Show(TitanSelectorSlotController titanSlotController)
    {
        // Stored on every call, even when the panel is already shown, so SetSkinName and later
        // refreshes read the latest slot.
        _titanSlotController = titanSlotController;

        // Defaults to the Info tab only when no tab has been picked yet, keeping the user's choice
        // across repeated Show calls.
        if (_tabGroup != null && _tabGroup.SelectedButton == null)
            _tabGroup.SelectedButton = _btnStateHandlerInfo.Button;

        // An already visible panel keeps its content; only the slot reference and tab default
        // above are updated.
        if (isShown)
            return;

        OnCelebrate = titanSlotController.OnCelebrate;

        // SetSkinName must follow the _titanSlotController assignment because it reads the model
        // controller from it.
        SetSkinMasteryUI(titanSlotController.startingSkin, titanSlotController.titanData);
        SetSkinName();

        // Power description
        SpellData power = InterfaceStaticData.GetSpellData(titanSlotController.titanData.specialPower.orbID);
        labelPowerTitle.text = power.localizedName;
        labelPowerDescription.text = power.localizedDescription;

        // Stops any running Hide tween first so the two movements do not fight over the position.
        Go.killAllTweensWithTarget(transform);
        Go.to(transform, 0.3f, new GoTweenConfig().localPosition(orgPosition).setEaseType(GoEaseType.SineOut));
        isShown = true;

        UIMappings.KAssetManager.GetAssets(manager =>
        {
            // Get the unit icons associated with the titans skin
            manager.GetTitanUnitsIconsAsync(titanSlotController.titanData, unitOrbIconController =>
            {
                //Set Titan Power
                spriteTitanPower.sprite2D = unitOrbIconController.titanPower;

                // index counts only unique units, so they fill the label and sprite slots in
                // order: with units [A, B unique, C unique], B goes to slot 0 and C to slot 1.
                // Slots past the last unique unit keep whatever they showed before.
                int index = 0;
                var units = titanSlotController.titanData.GetOrbs(OrbType.Unit);
                for (int i = 0; i < units.Length; i++)
                {
                    // Casts every Unit orb to UnitData to read its unique flag.
                    if (((UnitData)units[i]).unique == true)
                    {
                        labelSpecialUnits[index].text = units[i].localizedName;
                        spriteUniqueUnits[index].sprite2D = unitOrbIconController.GetSprite(units[i].orbID);
                        index++;
                    }
                }
            });
        }, null);
    }

    /// <summary>
    /// Looks up the player's progress for the skin and picks one of three views: mastery not
    /// available, already unlocked, or in progress with either a free claim or a price list.
    /// </summary>
    public void SetSkinMasteryUI(TitanSkinData skinData, TitanData titanData)
    {
        // Uses the owned skin entry when the titan and skin are both owned, otherwise a new entry
        // carrying only the skin.
        var skinInfo = GameManager.instance.PlayerProfile.Model.OwnedTitans.ContainsKey(titanData)
            ? GameManager.instance.PlayerProfile.Model.OwnedTitans[titanData].OwnedSkins.Find(x => x.skin == skinData) ??
              new TitanSelection.TitanSkinInfo
              {
                  skin = skinData
              }
            : new TitanSelection.TitanSkinInfo
              {
                  skin = skinData
              };

        // The float cast keeps the fraction: 3 of 10 matches gives 0.3 instead of integer 0.
        _progressSlider.value = (float)skinInfo.Progress / skinInfo.skin.islandMastery.MatchesToUnlockMastery;
        _sliderLabel.text = skinInfo.Progress + " / " + skinInfo.skin.islandMastery.MatchesToUnlockMastery;

        // Badge shows only when a mastery exists, progress has reached the threshold exactly and
        // the unlock is not yet taken, for example 10 of 10 with the flag still false.
        _masteryButtonBadge.enabled = skinInfo.skin.islandMastery.MatchesToUnlockMastery > 0 && skinInfo.Progress == skinInfo.skin.islandMastery.MatchesToUnlockMastery && !skinInfo.IslandMasteryUnlocked;

        UIMappings.KAssetManager.GetAssets(manager =>
        {
            manager.GetTitanIconAsync(titanData, unitOrbIconController =>
            {
                _islandIcon.sprite2D = unitOrbIconController.GetIslandSkinSprite(skinInfo.skin.skinID);
            });
        }, null);

        // A threshold of zero or less means the skin has no island mastery.
        if (skinInfo.skin.islandMastery.MatchesToUnlockMastery <= 0)
        {
            _notAvailableHolder.SetActive(true);
            _availableHolder.SetActive(false);
        }
        else
        {
            _notAvailableHolder.SetActive(false);
            _availableHolder.SetActive(true);

            if (skinInfo.IslandMasteryUnlocked)
            {
                _availableText.text = Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_UNLOCKED_INFO);
                _buttonUnlocked.SetActive(true);
                _buttonClaim.SetActive(false);
                // An empty price set with no handler leaves no purchasable price.
                _buttonListUnlock.Populate(new Dictionary<GameCurrencyConstants, int>(), null);
            }
            else
            {
                // Reaching the threshold makes the unlock a free claim; any other progress,
                // including values above it, falls to the paid branch.
                if (skinInfo.Progress == skinInfo.skin.islandMastery.MatchesToUnlockMastery)
                {
                    _buttonUnlocked.SetActive(false);
                    _availableText.text = string.Format(Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_PROGRESS_INFO),skinInfo.skin.islandMastery.MatchesToUnlockMastery);
                    _buttonClaim.SetActive(true);
                    // Assignment replaces the previous click handler, so repeated refreshes do not
                    // stack unlock calls.
                    UIEventListener.Get(_buttonClaim).onClick = go => UnlockIsland(titanData, skinInfo);
                    _buttonListUnlock.Populate(new Dictionary<GameCurrencyConstants, int>(), null);
                }
                else
                {
                    _availableText.text = string.Format(Strings.Get(UnityEngine.StringID.ISLAND_OUTFIT_PROGRESS_INFO), skinInfo.skin.islandMastery.MatchesToUnlockMastery);
                    _buttonUnlocked.SetActive(false);
                    _buttonClaim.SetActive(false);
                    // Each price entry starts a chain: a currency check, then a purchase
                    // confirmation, then UnlockIsland on confirm.
                    _buttonListUnlock.Populate(skinInfo.UnlockPrice, (currency, value) =>
                    {
                        UIController.instance.otherPopupManager.ValidateIfNotEnoughCurrency(value, currency,
                            valid =>
                            {
                                OnCelebrate.SafeInvoke();
                                UIController.instance.otherPopupManager.ConfirmPurchaseWrapper(valid, new IslandUnlockRewardItem {SkinData = skinData}.RewardTitle, value, currency,
                                    () => UnlockIsland(titanData, skinInfo));
                            });
                    });
                }
            }
        }
    }


    /// <summary>
    /// Blocks input while the unlock request runs and clears the blocker in the callback before the
    /// result is checked. The request names Token as the currency. On success the celebration fires
    /// and the mastery view is rebuilt from fresh profile data.
    /// </summary>
    private void UnlockIsland(TitanData titanData, TitanSelection.TitanSkinInfo skinInfo)
    {
        UIController.instance.otherPopupManager.ActivateBlocker(true, true, true, null);
        GameManager.instance.PlayerProfile.PurchaseIslandUnlock(titanData, skinInfo.skin, GameCurrencyConstants.Token, (result, player) =>
        {
            UIController.instance.otherPopupManager.ActivateBlocker(false, true, true, null);
            result.ValidateSuccess(() =>
            {
                OnCelebrate.SafeInvoke();
                SetSkinMasteryUI(skinInfo.skin, titanData);
            }).ValidateFailure(null).ValidateTimeOut(null).ValidateCouldNotConnect(null).ValidateUpdateTheApp().ValidateServerRunningOldVersion(null);
        });
    }

    /// <summary>
    /// Refreshes only the mastery part for another skin, leaving name, power and unit content as
    /// they are.
    /// </summary>
    public void SetMasteryForSkinSelection(TitanSkinData skinData, TitanData titanData)
    {
        SetSkinMasteryUI(skinData, titanData);
    }

    /// <summary>
    /// A skinID above zero shows the skin's own name; zero or less falls back to the titan's base
    /// name. Depends on Show having set _titanSlotController.
    /// </summary>
    public void SetSkinName()
    {
        stringBuilder=new StringBuilder();
        if (_titanSlotController.modelController.titanSkinData.skinID > 0)
        {
            stringBuilder.Append(_titanSlotController.modelController.titanSkinData.localizedName);
        }
        else
        {
            stringBuilder.Append(_titanSlotController.modelController.titanData.localizedName);
        }

        labelTitanName.text = stringBuilder.ToString();
    }

    /// <summary>
    /// Hides the info panel.
    /// </summary>
    public void Hide()
    {
        if (!isShown)
            return;

        // Resets to the Info tab so the next Show opens on Info.
        _tabGroup.SelectedButton = _btnStateHandlerInfo.Button;

        Go.killAllTweensWithTarget(transform);
        // Moves out by offset from the shown position; a later Show kills this tween and returns
        // to orgPosition.
        Go.to(transform, 0.3f, new GoTweenConfig().localPosition(orgPosition + offset).setEaseType(GoEaseType.SineIn));
        isShown = false;
    }
}
