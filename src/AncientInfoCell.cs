/*
 * Fills the detail panel under an ancient list with the ancient's name, description, stats at its
 * current level, a row of level gauges, a preview of the next upgrade, and a buy button whose
 * state depends on level and tokens. Init wires the two buttons once. SetCell binds the panel to
 * one list container and moves the AnimateResize subscription to that container's ExpandAction.
 * SelectAncient, raised by the owning list when an ancient is chosen, redraws all of the content.
 * Purchases go back out through the container's OnBuyUpgradeButtonClicked.
 */
using UnityEngine;
using PelmeTra;

public class AncientInfoCell : MonoBehaviour
{
    private const string INDICATOR_ACTIVE_SPRITE_NAME = "gauge_full";
    private const string INDICATOR_INACTIVE_SPRITE_NAME = "gauge_empty";

    [SerializeField] private AncientCell _ancientCellPrefab;
    [SerializeField] private UILabel _labelNameText;
    [SerializeField] private UILabel _labelInfoText;
    [SerializeField] private UILabel _manaCostText;
    [SerializeField] private UILabel _amountOfMana;
    [SerializeField] private UILabel _healthText;
    [SerializeField] private UILabel _amountOfHealth;
    [SerializeField] private UILabel _siegeDamageText;
    [SerializeField] private UILabel _amountOfSiegeDamange;

    [SerializeField] private ScrollViewAnimateHeight _scrollViewAnimateHeight;

    // Strength level container
    [SerializeField] private GameObject _levelContainer;
    [SerializeField] private UILabel _levelTitle;
    [SerializeField] private UILabel _levelDescription;
    [SerializeField] private GameObject _levelIndicatorPrefab;
    [SerializeField] private GameObject _levelIndicatorContainer;
    /// <summary>
    /// Gauge sprites made by ResetNrOfLevelIndicators, ordered left to right; their count follows
    /// the ancient's number of upgrades.
    /// </summary>
    private System.Collections.Generic.List<UISprite> _levelIndicators = new System.Collections.Generic.List<UISprite>();

    // Upgrade container
    [SerializeField] private GameObject _upgradeContainer;
    [SerializeField] private UILabel _nextLevelTitle;
    [SerializeField] private UILabel _nextLevelName;
    [SerializeField] private UI2DSprite _nextLevelIcon;

    // Button
    [SerializeField] private UIButton _purchaseBtn;
    [SerializeField] private UIButton _disabledBtn;
    [SerializeField] private GameObject _buttonPurchaseContainer;
    [SerializeField] private UILabel _buttonPurchaseContainerTitle;
    [SerializeField] private UILabel _buttonPurchaseContainerValue;
    [SerializeField] private UISprite _buttonPurchaseContainerCoin;
    [SerializeField] private GameObject _buttonMessageContainer;
    [SerializeField] private UILabel _buttonMessageContainerTitle;
    [SerializeField] private Color _purchaseBtnContentDisabledColor;

    private AncientsSelectContainer.AncientsListAdapter.AncientCellContainerObject _container;


    public void Init(ScrollView scrollView)
    {
        _scrollViewAnimateHeight.Initialize(scrollView);

        // Reads _container at click time, so the buy request is for whichever ancient is current
        // in the container bound by the latest SetCell.
        UIEventListener.Get(_purchaseBtn.gameObject).onClick += go =>
        {
            _container.OnBuyUpgradeButtonClicked.SafeInvoke(_container.currentAncientCellObject.ancientUnitSelectionData);
        };

        // The disabled button stays clickable in the locked and upgradable states and opens a
        // popup whose only action hides it; SelectAncient turns its collider off at max level.
        UIEventListener.Get(_disabledBtn.gameObject).onClick += go =>
        {
            UIController.instance.otherPopupManager.CreateMysteryBoxClaimPopup(
                Strings.Get(StringID.ANCIENT_NOT_ENOUGH_TOKENS_POPUP_TITLE),
                Strings.Get(StringID.ANCIENT_NOT_ENOUGH_TOKENS_POPUP_MESSAGE),
                Strings.Get(StringID.ANCIENT_NOT_ENOUGH_TOKENS_POPUP_OK_BUTTON),
                hide => { hide(); });
        };

        SetStaticText();
    }

    public void SetStaticText()
    {
        _levelTitle.text = Strings.Get(StringID.ANCIENT_INFO_CELL_LEVEL_TITLE);
        _nextLevelTitle.text = Strings.Get(StringID.ANCIENT_INFO_CELL_NEXT_LEVEL_TITLE);
        _buttonPurchaseContainerTitle.text = Strings.Get(StringID.ANCIENT_INFO_CELL_BUTTON_UPGRADE);
    }

    /// <summary>
    /// Moves the ExpandAction subscription from the previous container to the new one, so expansion
    /// events from an earlier container stop resizing this panel. Returns what ResizeInstantly
    /// reports for the new container.
    /// </summary>
    public bool SetCell(AncientsSelectContainer.AncientsListAdapter.AncientCellContainerObject container) {
        if (_container != null) {
            _container.ExpandAction -= AnimateResize;
        }

        _container = container;
        _container.ExpandAction += AnimateResize;

        return _scrollViewAnimateHeight.ResizeInstantly(_container);
    }

    [JetBrains.Annotations.UsedImplicitly]
    private void OnDestroy() {
        if (_container != null) {
            _container.ExpandAction -= AnimateResize;
        }
    }

    public void SelectAncient(AncientListCell.AncientCellObject ancientCellObject)
    {
        AncientUnitSelection ancientUnitSelection = ancientCellObject.ancientUnitSelectionData;
        _labelNameText.text = ancientUnitSelection.unit.unitData.localizedName;
        _labelInfoText.text = ancientUnitSelection.unit.unitData.localizedDescription;

        _healthText.text = Strings.Get(StringID.UNIT_DESCRIPTION_CELL_HEALTH);
        // Stats are looked up at the ancient's current UpgradeLevel; concatenating with the empty
        // string turns each value into text.
        _amountOfHealth.text = "" + ancientUnitSelection.unit.unitData.GetStatValueBasedOnLevel(ancientCellObject.ancientUnitSelectionData.UpgradeLevel, DestructibleStatType.Health);
        _manaCostText.text= Strings.Get(StringID.UNIT_DESCRIPTION_CELL_MANA_COST);
        _amountOfMana.text = "" + ancientUnitSelection.unit.unitData.GetStatValueBasedOnLevel(ancientCellObject.ancientUnitSelectionData.UpgradeLevel, DestructibleStatType.ManaCost);
        _siegeDamageText.text= Strings.Get(StringID.UNIT_DESCRIPTION_CELL_SIEGE_DAMAGE);
        _amountOfSiegeDamange.text = "" + ancientUnitSelection.unit.unitData.GetStatValueBasedOnLevel(ancientCellObject.ancientUnitSelectionData.UpgradeLevel, DestructibleStatType.VillageDamage);

        // Max level means every entry in upgrades is bought, e.g. level 3 with 3 upgrades. The
        // next upgrade is upgrades[UpgradeLevel], and && indexes it only when not at max. The live
        // button shows only if the owned tokens cover that upgrade's token price, so 40 tokens
        // against a price of 50 keeps it hidden.
        bool isMaxLevel = ancientUnitSelection.UpgradeLevel == ancientUnitSelection.unit.metaData.upgrades.Count;
        bool showBtn = !isMaxLevel && ancientUnitSelection.AncientTokens >= ancientUnitSelection.unit.metaData.upgrades[ancientUnitSelection.UpgradeLevel].AncientTokens;
        // At max level every gauge is full and the preview is hidden. The disabled button shows a
        // max-level message with its collider off, so it cannot open the token popup.
        if (isMaxLevel)
        {
            _levelTitle.enabled = false;
            _levelContainer.SetActive(true);
            _purchaseBtn.gameObject.SetActive(false);
            _disabledBtn.gameObject.SetActive(true);
            _disabledBtn.GetComponent<BoxCollider>().enabled = false;
            _buttonPurchaseContainer.SetActive(false);
            _buttonMessageContainer.SetActive(true);
            _buttonMessageContainerTitle.text = Strings.Get(StringID.ANCIENT_INFO_CELL_BUTTON_MAX_LEVEL);
            SetButtonContentActive(true);
            ResetNrOfLevelIndicators(ancientUnitSelection.unit.metaData.upgrades.Count);

            _levelDescription.text = Strings.Get(StringID.ANCIENT_INFO_CELL_LEVEL_TITLE_MAX);

            SetLevel(ancientUnitSelection.UpgradeLevel);
            _upgradeContainer.SetActive(false);
        }
        else if (ancientUnitSelection.UpgradeLevel > 0)
        {
            // Unlocked but not maxed: gauges, a next-upgrade preview and a gold price are shown,
            // and showBtn picks the live or the disabled button.
            _levelTitle.enabled = true;
            _levelContainer.SetActive(true);
            _purchaseBtn.gameObject.SetActive(showBtn);
            _disabledBtn.gameObject.SetActive(!showBtn);
            _disabledBtn.GetComponent<BoxCollider>().enabled = true;
            _buttonPurchaseContainer.SetActive(true);
            _buttonMessageContainer.SetActive(false);
            SetButtonContentActive(showBtn);

            ResetNrOfLevelIndicators(ancientUnitSelection.unit.metaData.upgrades.Count);

            SetLevel(ancientUnitSelection.UpgradeLevel);

            // Stat data for the next level; a preview is shown only when it has more than one
            // entry, and it is taken from the entry at index 1.
            var levelDatas = ancientUnitSelection.unit.unitData.GetLevelStatData(ancientUnitSelection.UpgradeLevel + 1);
            if (levelDatas.Length > 1)
            {
                _upgradeContainer.SetActive(true);
                var upgradeData = levelDatas[1].statType.Properties();
                _nextLevelName.text = upgradeData.localizedName;
                _levelDescription.text = upgradeData.localizedDescription;
                
                // The icon arrives through the callback, so _nextLevelIcon can keep its previous
                // sprite until then. The titan is found by matching its ID to the upgrade's
                // titanId.
                UIMappings.KAssetManager.GetAssets( manager => manager.GetFilteredIcon(
                    new UIMappings.KAssetManager.IconFilter() { titanData = GameManager.instance.GameData.Titans.Find(titan=> titan.titanData.ID == upgradeData.titanId).titanData,iconType = upgradeData.iconType},
                    iconz =>
                    {
                        _nextLevelIcon.sprite2D = iconz.GetSprite(upgradeData.iconIndex);
                    }
                    )
                );

          

            } else
            {
                _upgradeContainer.SetActive(false);
            }

            // The price label shows only the gold part of the next upgrade's cost, or 0 when the
            // cost has no gold entry.
            var cost = ancientUnitSelection.unit.metaData.upgrades[ancientUnitSelection.UpgradeLevel].Cost;
            _buttonPurchaseContainerValue.text = (cost.ContainsKey(GameCurrencyConstants.Gold) ? cost[GameCurrencyConstants.Gold] : 0).ToString();
        } else
        {
            // Level 0, still locked: no gauges or preview are shown, the button shows an unlock
            // message instead of a price, and _levelTitle is left as it was.
            _purchaseBtn.gameObject.SetActive(showBtn);
            _disabledBtn.gameObject.SetActive(!showBtn);
            _disabledBtn.GetComponent<BoxCollider>().enabled = true;
            _buttonPurchaseContainer.SetActive(false);
            _buttonMessageContainer.SetActive(true);
            _buttonMessageContainerTitle.text = Strings.Get(StringID.ANCIENT_INFO_CELL_BUTTON_UNLOCK);
            SetButtonContentActive(showBtn);

            _levelContainer.SetActive(false);
            _upgradeContainer.SetActive(false);
        }
    }

    /// <summary>
    /// Tints the title, price and coin on both button layouts white when the action is available,
    /// and _purchaseBtnContentDisabledColor otherwise.
    /// </summary>
    private void SetButtonContentActive(bool active)
    {
        if (active)
        {
            _buttonMessageContainerTitle.color = Color.white;
            _buttonPurchaseContainerTitle.color = Color.white;
            _buttonPurchaseContainerValue.color = Color.white;
            _buttonPurchaseContainerCoin.color = Color.white;
        } else
        {
            _buttonMessageContainerTitle.color = _purchaseBtnContentDisabledColor;
            _buttonPurchaseContainerTitle.color = _purchaseBtnContentDisabledColor;
            _buttonPurchaseContainerValue.color = _purchaseBtnContentDisabledColor;
            _buttonPurchaseContainerCoin.color = _purchaseBtnContentDisabledColor;
        }
    }


    /// <summary>
    /// Runs when the container's ExpandAction fires. A null target is ignored and plays no sound;
    /// otherwise the select sound plays and the scroll view animates the height, with callback
    /// passed on.
    /// </summary>
    private void AnimateResize(ScrollViewAnimateHeight.IScrollAnimateable c, System.Action callback)
    {
        if (c != null)
        {
            TitanAudioManager.GetMainMenuAudio().uiSelectUnitOrSpell.Play(0f);
            _scrollViewAnimateHeight.AnimateResize(c, callback);
        }
    }

    private void SetLevel(int level)
    {
        // Fills the first gauges and empties the rest, with level clamped to the gauge count:
        // level 2 of 4 gives full, full, empty, empty; a negative level empties all of them, and
        // level 7 of 4 fills all of them.
        int nrActive = Mathf.Min(Mathf.Max(0, level), _levelIndicators.Count);
        for (int index = 0; index < nrActive; index++)
        {
            _levelIndicators[index].spriteName = INDICATOR_ACTIVE_SPRITE_NAME;
        }
        for (int index = nrActive; index < _levelIndicators.Count; index++)
        {
            _levelIndicators[index].spriteName = INDICATOR_INACTIVE_SPRITE_NAME;
        }
    }

    private void ResetNrOfLevelIndicators(int nr)
    {
        // Grows or shrinks the gauge row to nr entries and keeps existing ones; a negative nr
        // counts as 0.
        nr = Mathf.Max(0, nr);

        // Removing from the end means RemoveAt never shifts an index the loop has yet to visit.
        for (int index = _levelIndicators.Count - 1; index >= nr; index--)
        {
            Destroy(_levelIndicators[index].gameObject);
            _levelIndicators.RemoveAt(index);
        }

        for (int index = _levelIndicators.Count; index < nr; index++)
        {
            // Create going right
            var star = _levelIndicatorContainer.AddChild(_levelIndicatorPrefab).GetComponent<UISprite>();
            _levelIndicators.Add(star);
            Vector3 pos = star.cachedTransform.localPosition;
            // Places gauges left to right with a 5-unit gap: at width 30, index 2 sits at x = 70.
            pos.x = (star.width + 5) * index;
            star.cachedTransform.localPosition = pos;
        }
    }
}
