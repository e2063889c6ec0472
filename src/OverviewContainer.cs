using System;
using System.Collections.Generic;
using Seltalio.Common.UI;
using static UIMappings;
using UnityEngine;

/// <summary>
/// The upgrades tab of the profile popup: one row per upgradeable value (health, mana and the two
/// charge capacities) with its level, the cap the player's level allows and the price of the next
/// step. Buying goes through the currency check and the purchase confirmation to the server, and
/// the rows are rebuilt whenever the profile reports changed upgrades or currency.
/// </summary>
public class OverviewContainer : MonoBehaviour
{
    public class OverviewListAdapter : ListAdapter<OverviewListAdapter.OverviewCellObject>
    {
        public class OverviewCellObject
        {
            public class UpgradeContent
            {
                public UpgradeablesConstants upgradeType;
                public int current;
                public int MaxUnlockable;
                /// <summary>
                /// The level (as shown to the player) that raises the cap next; 0 when none does.
                /// </summary>
                public int levelUntilNextUpgrade;
                public Sprite upgradeIcon;
            }

            public UpgradeContent content = new UpgradeContent();
            public Action<GameCurrencyConstants, int, UpgradeablesConstants> onPurchase;
        }

        private UpgradesListCell cellPrefab;
        private ScrollView scrollView;

        public OverviewListAdapter(List<OverviewCellObject> upgradesList, UpgradesListCell cellPrefab, ScrollView scrollView) : base(upgradesList)
        {
            this.cellPrefab = cellPrefab;
            this.scrollView = scrollView;
        }

        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            if (container == null)
            {
                container = new Container(cellPrefab.gameObject);
                UpgradesListCell cell = container.model.GetComponent<UpgradesListCell>();
                cell.Init(scrollView);
                container.tag = cell;
            }

            ((UpgradesListCell)container.tag).SetCell(GetItem(dataIndex));
            return container;
        }
    }

    [SerializeField]
    private ScrollView _listView;
    [SerializeField]
    private UpgradesListCell _upgradesListCellPrefab;

    private OverviewListAdapter _adapter;
    private readonly List<OverviewListAdapter.OverviewCellObject> _contentList = new List<OverviewListAdapter.OverviewCellObject>();
    private Action _checkCelebrationFlow;

    void Awake()
    {
        GameManager.instance.PlayerProfile.OnCurrentUpgradeChanged += UpdateScrollData;
        GameManager.instance.PlayerProfile.OnMaximumUpgradeChanged += UpdateScrollData;
        GameManager.instance.PlayerProfile.OnCurrencyChanged += UpdateScrollData;

        _listView.rootPanel.UpdateAnchors();
        _adapter = new OverviewListAdapter(_contentList, _upgradesListCellPrefab, _listView);
        _listView.SetAdapter(_adapter);
    }

    void OnDestroy()
    {
        GameManager.instance.PlayerProfile.OnCurrentUpgradeChanged -= UpdateScrollData;
        GameManager.instance.PlayerProfile.OnMaximumUpgradeChanged -= UpdateScrollData;
        GameManager.instance.PlayerProfile.OnCurrencyChanged -= UpdateScrollData;
    }

    /// <summary>
    /// Called each time the profile popup opens; the check runs around every purchase, so pending
    /// rewards (the spent price among them) are shown and applied.
    /// </summary>
    public void SetUp(Action checkCelebrationFlow)
    {
        _checkCelebrationFlow = checkCelebrationFlow;
        SetListContent();
    }

    public void Show(bool setActive)
    {
        gameObject.SetActive(setActive);
    }

    private void UpdateScrollData<T>(IDictionary<T, int> values)
    {
        SetListContent();
    }

    /// <summary>
    /// Rows are rebuilt once the upgrade icons have loaded.
    /// </summary>
    private void SetListContent()
    {
        LocalPlayer player = GameManager.instance.PlayerProfile.Model;
        GameData gameData = GameManager.instance.GameData;
        int level = gameData.GetCurrentLevel(player.levels).level;
        var rows = new List<OverviewListAdapter.OverviewCellObject>();

        KAssetManager.GetAssets(manager =>
        {
            foreach (UpgradeablesConstants upgradeType in LocalPlayer.UpgradeablesTypes)
            {
                // The next level whose rewards raise this cap.
                LevelUpData next = gameData.Levels.Find(x => x.level > level && x.rewards.Exists(r => r is UpgradeRewardItem && ((UpgradeRewardItem)r).type == upgradeType));
                var row = new OverviewListAdapter.OverviewCellObject
                {
                    onPurchase = PurchaseUpgrade
                };
                row.content.upgradeType = upgradeType;
                row.content.current = player.CurrentUpgradeValues[upgradeType];
                row.content.MaxUnlockable = player.MaximumUpgradeValues[upgradeType];
                row.content.levelUntilNextUpgrade = next != null ? next.level + 1 : 0;
                manager.GetFilteredIcon(new KAssetManager.IconFilter { titanData = player.SelectedTitan.Titan.titanData, iconType = KAssetManager.IconTypes.Upgrades },
                    icons => row.content.upgradeIcon = icons.GetSprite((int)upgradeType));
                rows.Add(row);
            }
        }, () =>
        {
            _contentList.Clear();
            _contentList.AddRange(rows);
            _listView.SetSelection(0, ContainerPivot.Top, 0);
        });
    }

    private void PurchaseUpgrade(GameCurrencyConstants currency, int price, UpgradeablesConstants upgradeType)
    {
        UIController.instance.otherPopupManager.ValidateIfNotEnoughCurrency(price, currency, valid =>
        {
            _checkCelebrationFlow.SafeInvoke();
            UIController.instance.otherPopupManager.ConfirmPurchaseWrapper(valid, upgradeType.Properties().localizedName, price, currency, () =>
            {
                UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
                GameManager.instance.PlayerProfile.PurchaseUpgrades(upgradeType, currency, (result, player) =>
                {
                    UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
                    result.ValidateSuccess(() =>
                    {
                        TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play(0f);
                        _checkCelebrationFlow.SafeInvoke();
                    })
                    .ValidateFailure(null)
                    .ValidateTimeOut(null)
                    .ValidateCouldNotConnect(null)
                    .ValidateUpdateTheApp()
                    .ValidateServerRunningOldVersion(null);
                });
            });
        });
    }
}
