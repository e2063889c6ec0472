/*
 * Builds the ancients screen as a scroll view whose adapter shows a header row followed by rows of
 * ancient cells, with as many cells per row as fit the panel width. The profile's
 * OnAncientPropertiesChanged event drives UpdateScrollData, which loads icons asynchronously
 * before rebuilding the content list. The adapter tracks expanded rows, so opening one row first
 * collapses the others, and it routes clicks so that at most one ancient is marked Clicked. When
 * the tab is shown, Show may guide the player to an unlockable ancient by scrolling to it,
 * expanding its row and highlighting it. Upgrade purchases pass through a currency check, a
 * confirmation and a server call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Seltalio.Common.UI;
using static UIMappings;
using UnityEngine;

public class AncientsSelectContainer : MonoBehaviour
{
    #region Subclasses
	/// <summary>
	/// Maps the content list to containers. Model type 0 is a header row and type 1 is a row of
	/// ancients, and each type is built from its own prefab.
	/// </summary>
	public class AncientsListAdapter : ListAdapter<AncientsListAdapter.IAncientCellContainer>
    {
        public interface IAncientCellContainer
        {
        }

        /// <summary>
        /// One scroll row holding a slice of the ancients. Expanded and ExpandAction are driven by
        /// CloseOtherExpanded, and currentAncientCellObject records which ancient in the row has
        /// been selected.
        /// </summary>
        public class AncientCellContainerObject : IAncientCellContainer, ScrollViewAnimateHeight.IScrollAnimateable
        {
            public bool Expanded { get; set; }
            public int Index { get; set; }

	        public AncientListCell.AncientCellObject currentAncientCellObject;
            public Action<bool> blockScreenAction { get; set; }
            public Action<ScrollViewAnimateHeight.IScrollAnimateable, Action> ExpandAction;
            public Action<AncientCellContainerObject> ExpandAndCloseAllOtherAction;
            public Action<AncientListCell.AncientCellObject> SelectedAncientAction;
            public Action<AncientUnitSelection> OnBuyUpgradeButtonClicked;
            public List<AncientListCell.AncientCellObject> ancients;

            public AncientCellContainerObject(List<AncientListCell.AncientCellObject> ancients, Action<bool> blockScreenAction, Action<AncientUnitSelection> onBuyUpgradeButtonClicked)
            {
                this.ancients = ancients;
                this.blockScreenAction = blockScreenAction;
                OnBuyUpgradeButtonClicked = onBuyUpgradeButtonClicked;
            }
        }

        public class AncientsHeader : IAncientCellContainer
        {
            public string TypeText;
        }

        /// <summary>
        /// These are the rows recorded as expanded. CloseOtherExpanded empties this list and then
        /// records at most the one row it opens.
        /// </summary>
        private LinkedList<AncientCellContainerObject> expandedObjects;

        private TextCellAncientsList spellsHeader;
        /// <summary>
        /// This holds the ancient currently marked Clicked, or null when none is.
        /// </summary>
        private AncientListCell.AncientCellObject SelectedCell;

        public ScrollView scrollView;
        public AncientListCell spellsListPrefab;
        public AncientCell spellCellPrefab;
        /// <summary>
        /// This is the number of cells per row, handed to each newly created AncientListCell. The
        /// owning component sets it from the panel width before rebuilding.
        /// </summary>
        public int nrOfCells = 1;

        public AncientsListAdapter(List<IAncientCellContainer> spellsListT, AncientListCell spellsListPrefab, AncientCell spellCellPrefab, TextCellAncientsList spellsHeader, ScrollView spellsScroll) : base(spellsListT)
        {
            this.spellsListPrefab = spellsListPrefab;
            this.spellCellPrefab = spellCellPrefab;
            scrollView = spellsScroll;
            this.spellsHeader = spellsHeader;
            expandedObjects = new LinkedList<AncientCellContainerObject>();
        }

        public void CloseOtherExpanded(AncientCellContainerObject obj)
        {
            CloseOtherExpanded(obj, null);
        }

        /// <summary>
        /// Collapses the recorded rows one at a time, and each collapse animation calls back into
        /// the recursive lambda before the next row starts. After that, the method runs obj's
        /// ExpandAction with done as its completion. For example, with A and B recorded and obj C:
        /// A collapses, then B, then the list is cleared, C is recorded and C's ExpandAction runs.
        /// </summary>
        public void CloseOtherExpanded(AncientCellContainerObject obj, Action done)
        {
            var node = expandedObjects.First;

            Action recursive = null;
            recursive = () =>
            {
                // The walk ends on reaching obj or the end of the list, so rows recorded after obj
                // are not visited.
                if (node != null && node.Value != obj)
                {
                    var target = node.Value;
                    // The node advances before any call is made, because the animation callback
                    // re-enters this lambda and reads node.
                    node = node.Next;
                    if (target.Expanded)
                    {
                        if (target.ExpandAction != null)
                        {
                            target.ExpandAction(target, recursive);
                        }
                        else
                        {
                            // A row with no animation action just has its flag cleared, and the
                            // walk continues at once.
                            target.Expanded = false;
                            recursive();
                        }
                    }
                    else
                    {
                        // A row already collapsed is passed over.
                        recursive();
                    }
                }
                else
                {
                    expandedObjects.Clear();

                    // obj is recorded only when it is not Expanded before its ExpandAction runs.
                    if (!obj.Expanded)
                    {
                        expandedObjects.AddFirst(obj);
                    }

                    obj.ExpandAction.SafeInvoke(obj, done);
                }
            };

            recursive();
        }
	    
	    /// <summary>
	    /// Clears the old selection and redraws it through RefreshAction. Picking a different
	    /// ancient marks it and redraws it. Picking the already selected ancient leaves nothing
	    /// selected.
	    /// </summary>
	    private void SelectAncient(AncientListCell.AncientCellObject cell)
	    {
		    if (SelectedCell != null)
		    {
			    SelectedCell.Clicked = false;
			    SelectedCell.RefreshAction.SafeInvoke(SelectedCell);
		    }
            
		    if (SelectedCell != cell)
		    {
				cell.Clicked = true;
		        cell.RefreshAction.SafeInvoke(cell);
			    SelectedCell = cell;
		    }
		    else
		    {
			    SelectedCell = null;
		    }
	    }

        #region ListAdapter implementation

        public override int GetModelType(int index)
        {
            if (GetItem(index) is AncientsHeader)
            {
                return 0;
            }
            if (GetItem(index) is AncientCellContainerObject)
            {
                return 1;
            }

            // Any other item type gets -1.
            return -1;
        }

        /// <summary>
        /// A passed-in container is reused. Only a null container gets a new model from the prefab,
        /// which is initialized, tagged with its cell component and measured once.
        /// </summary>
        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            IAncientCellContainer obj = GetItem(dataIndex);
            
            if (obj is AncientCellContainerObject)
            {
                AncientCellContainerObject spellsListObj = (AncientCellContainerObject)obj;

                if (container == null)
                {
                    container = new Container(spellsListPrefab.gameObject);

                    var cbt = container.model.GetComponent<AncientListCell>();
	                cbt.Init(scrollView, spellCellPrefab, nrOfCells);
                    container.tag = cbt;
                    container.Measure();
                }

                // Wired for each row bound, as a reused container may be given another row.
                spellsListObj.ExpandAndCloseAllOtherAction = CloseOtherExpanded;
                // Assigning null before the += leaves exactly one handler, instead of adding
                // SelectAncient again every time the row is rebound.
                spellsListObj.SelectedAncientAction = null;
                spellsListObj.SelectedAncientAction += SelectAncient;

                spellsListObj.Index = dataIndex;
                var spellsListtag = (AncientListCell)container.tag;
                // SetCell's return value decides whether the container counts as measured.
                container.isMeasured = spellsListtag.SetCell(spellsListObj);
            }
            else if (obj is AncientsHeader)
            {
                AncientsHeader typeText = (AncientsHeader)obj;

                if (container == null)
                {
                    container = new Container(spellsHeader.gameObject);

                    var cbt = container.model.GetComponent<TextCellAncientsList>();
					cbt.Init(scrollView);
                    container.tag = cbt;
                }

                var bookTypestag = (TextCellAncientsList)container.tag;
                bookTypestag.SetCell(typeText);
            }

            return container;
        }

        #endregion
    }
    #endregion

    #region Variables

    [SerializeField] private ScrollView _ancientsListView;
	[SerializeField] private AncientListCell _ancientsListCell;
	[SerializeField] private AncientCell _ancientCellPrefab;
	[SerializeField] private UIWidget _sideBorder;
    [SerializeField] private BoxCollider _blockScrollCollider;
	[SerializeField] private TextCellAncientsList _ancientsHeader;

	/// <summary>
	/// This is invoked once the currency check answers, and again after an upgrade succeeds.
	/// </summary>
	public Action OnCelebrationFlowCheck;

	private AncientsListAdapter _adapter;
    private readonly List<AncientsListAdapter.IAncientCellContainer> _contentList = new List<AncientsListAdapter.IAncientCellContainer>();

    /// <summary>
    /// Closing the tutorial highlight returns the highlighted transforms. The field is null while
    /// no highlight is open.
    /// </summary>
    private Func<Transform[]> _notificationsPopupCloseFunc;

    #endregion

    #region Functions

    [UsedImplicitly]
    private void Awake()
    {
        // Subscribed here and removed in OnDestroy. Every change rebuilds the whole list.
        GameManager.instance.PlayerProfile.OnAncientPropertiesChanged += UpdateScrollData;
		_ancientsListView.rootPanel.UpdateAnchors();
		_adapter = new AncientsListAdapter(_contentList, _ancientsListCell, _ancientCellPrefab, _ancientsHeader, _ancientsListView);
		_ancientsListView.SetAdapter(_adapter);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        GameManager.instance.PlayerProfile.OnAncientPropertiesChanged -= UpdateScrollData;
    }

	public void UpdateScrollData(IDictionary<AncientUnit, AncientUnitSelection> ancientUnitSelectionDictionary)
    {
        // Anchors are refreshed before the panel width is read for the cell count.
        _ancientsListView.rootPanel.UpdateAnchors();
        // This clears any scroll block left by a row's blockScreenAction.
        _blockScrollCollider.enabled = false;
        _adapter.nrOfCells = GetNumberOfCellsThatCanFit();
        SetListContent(_adapter.nrOfCells, ancientUnitSelectionDictionary.Values.ToList());
    }

    public void Show(bool setActive)
    {
        // The tab stays hidden, whatever is asked, until the tutorial is complete.
        setActive = setActive && GameManager.instance.PlayerProfile.Model.TutorialCompleted;
        gameObject.SetActive(setActive);

        // The unlock hand-holding opens only when the tab is shown; hiding it closes the highlight.
        if (setActive)
        {
            AncientUnitSelection unlockable;
            if (GameManager.instance.TutorialManager.ShouldShowAncientUnlockNotification(out unlockable))
            {
                UIController.instance.otherPopupManager.CreateAncientUnlockPopup(
                    Strings.Get(StringID.UNLOCK_ANCIENT_HANDHOLDING_POPUP_TITLE),
                    Strings.Get(StringID.UNLOCK_ANCIENT_HANDHOLDING_POPUP_MESSAGE),
                    Strings.Get(StringID.UNLOCK_ANCIENT_HANDHOLDING_POPUP_OK_BUTTON),
                    hide =>
                    {
                        hide.Invoke();
                        // Input stays blocked while the list scrolls and the row expands, and the
                        // blocker is lifted in the completion callback.
                        UIController.instance.otherPopupManager.ActivateBlocker(true, false, false);
                        OpenAncientElement(unlockable.unit, ancientListCell =>
                        {
                            UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
                            if (ancientListCell != null)
                            {
                                // After a delay of one frame's duration, this finds the cell whose
                                // object is Clicked, which is the ancient OpenAncientElement
                                // selected.
                                this.Delay(Time.deltaTime, () =>
                                {
                                    var cell = ancientListCell.currentAncientCells.Find(x => x.ancientObject.Clicked);
                                    var cellUpgradeTransform = cell.transform;
                                    // The icon is set to full alpha while it is highlighted, even
                                    // though the ancient is still locked.
                                    cell.SetDisabledState(false);
                                    _notificationsPopupCloseFunc = UIController.instance.otherPopupManager.CreateTutorialHighlightPopup(new [] { ancientListCell.ancientInfoCell.transform, cellUpgradeTransform });
                                });
                            }
                        });
                    }
                );
            }
        }
        else
        {
            HideNotificationsPopup();
        }
    }

    /// <summary>
    /// Searches the rows for the ancient by unit ID, scrolls that row to the top and, 0.2 seconds
    /// later, selects the ancient and expands the row. done receives the row's AncientListCell. It
    /// receives null if the unit is not listed, if the row was already expanded, or if no active
    /// container has that data index.
    /// </summary>
    private void OpenAncientElement(AncientUnit ancientUnit, Action<AncientListCell> done)
    {
        for (int i = 0; i < _contentList.Count; i++)
        {
            if (_contentList[i] is AncientsListAdapter.AncientCellContainerObject)
            {
                var ancientCellContainer = (AncientsListAdapter.AncientCellContainerObject)_contentList[i];
                for (int j = 0; j < ancientCellContainer.ancients.Count; j++)
                {
                    var ancientCellObject = ancientCellContainer.ancients[j];
                    if (ancientCellObject.ancientUnitSelectionData.unit.unitData.ID == ancientUnit.unitData.ID)
                    {
                        // dataIndex is used after expansion to find the row's container among the
                        // active ones.
                        int dataIndex = i;
                        _ancientsListView.SetSelection(dataIndex, ContainerPivot.Top, 0);
                        this.Delay(0.2f, () =>
                        {
                            // Selecting only when the ancient differs avoids SelectAncient
                            // toggling an already selected ancient off.
                            if (ancientCellContainer.currentAncientCellObject != ancientCellObject)
                            {
                                ancientCellContainer.SelectedAncientAction.SafeInvoke(ancientCellObject);
                                ancientCellContainer.currentAncientCellObject = ancientCellObject;
                            }

                            if (!ancientCellContainer.Expanded)
                            {
                                _adapter.CloseOtherExpanded(ancientCellContainer, () =>
                                {
                                    AncientListCell currentListCell = null;
                                    var containers = _ancientsListView.GetActiveContainers();
                                    foreach (var container in containers)
                                    {
                                        if (container.dataIndex == dataIndex)
                                        {
                                            currentListCell = container.model.GetComponent<AncientListCell>();
                                            break;
                                        }
                                    }
                                    done.SafeInvoke(currentListCell);
                                });
                            }
                            else
                            {
                                done.SafeInvoke(null);
                            }
                        });
                        // Only the first matching ancient is handled.
                        return;
                    }
                }
            }
        }
        done.SafeInvoke(null);
    }

    /// <summary>
    /// The content list is emptied at once but refilled only when the icons arrive. Ancients are
    /// grouped into rows of nrOfCells, so 7 ancients at 3 per row give rows of 3, 3 and 1, all
    /// after one header.
    /// </summary>
    private void SetListContent(int nrOfCells, List<AncientUnitSelection> ancientUnitSelectionList)
    {
        _contentList.Clear();

        GetAncientsTextures(ancientUnitSelectionList, ancientsTextures =>
        {
            var ancientCellObjectList = new List<AncientListCell.AncientCellObject>(nrOfCells);
            _contentList.Add(new AncientsListAdapter.AncientsHeader { TypeText = Strings.Get(StringID.ANCIENT_SCREEN_STANDARD) });

            for (int i = 0; i < ancientUnitSelectionList.Count; i++)
            {
                ancientCellObjectList.Add(new AncientListCell.AncientCellObject
                {
                    ancientUnitSelectionData = ancientUnitSelectionList[i],
                    AncientTexture = ancientsTextures[i]
                });

                // The first test closes each full row. The second test closes the final partial
                // row, since Count is always above 0 right after the Add.
                if (ancientCellObjectList.Count % nrOfCells == 0 || (i == ancientUnitSelectionList.Count - 1 && ancientCellObjectList.Count > 0))
                {
                    _contentList.Add(new AncientsListAdapter.AncientCellContainerObject(ancientCellObjectList, BlockListScreen, OnUpgradePressed));
                    ancientCellObjectList = new List<AncientListCell.AncientCellObject>(nrOfCells);
                }
            }

            // The view scrolls back to the top once the rebuild is done.
            _ancientsListView.SetSelection(0, ContainerPivot.Top, 0);
        });
    }

    /// <summary>
    /// Sprites are fetched by unit ID in list order, so sprite i belongs to selection i, which
    /// SetListContent relies on.
    /// </summary>
    public void GetAncientsTextures(List<AncientUnitSelection> ancientUnitSelectionList, Action<List<Sprite>> callback)
    {
        KAssetManager.GetAssets(manager =>
        {
            manager.GetAncientIconsAsync(unitOrbIconController =>
            {
                var ancientsTextures = new List<Sprite>(ancientUnitSelectionList.Count);
                foreach (var ancientUnitSelection in ancientUnitSelectionList)
                {
                    ancientsTextures.Add(unitOrbIconController.GetSprite(ancientUnitSelection.unit.unitData.ID));
                }
                callback.SafeInvoke(ancientsTextures);
            });
        });
    }

    /// <summary>
    /// Checks the next upgrade's gold cost, or 0 when there is no gold entry, against the player's
    /// funds, then shows a confirmation. On confirm, input is blocked while the purchase is sent
    /// and unblocked on reply. On success, a sound plays, the celebration check fires, the
    /// highlight closes and success runs.
    /// </summary>
    private void PurchaseAncientUpgrade(AncientUnitSelection data, Action success)
    {
        // UpgradeLevel indexes the next upgrade, so at level 0 this is the first entry.
        var upgrade = data.unit.metaData.upgrades[data.UpgradeLevel];

        var cost = upgrade.Cost;
        int coins = (cost.ContainsKey(GameCurrencyConstants.Gold)) ? cost[GameCurrencyConstants.Gold] : 0;
        
        UIController.instance.otherPopupManager.ValidateIfNotEnoughCurrency(coins, GameCurrencyConstants.Gold, valid =>
        {
            OnCelebrationFlowCheck.SafeInvoke();
            UIController.instance.otherPopupManager.ConfirmPurchaseWrapper(valid, string.Format(Strings.Get(StringID.PURCHASE_ANCIENT_UPGRADE_NOT_ENOUGH_COINS), data.unit.unitData.localizedName), coins, GameCurrencyConstants.Gold, () =>
            {
                UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
                GameManager.instance.PlayerProfile.PurchaseAncientUpgrade(data, (result, player) =>
                {
                    UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);

                    result.ValidateSuccess(() =>
                    {
                        TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play(0f);
                        OnCelebrationFlowCheck.SafeInvoke();
                        HideNotificationsPopup();
                        success.SafeInvoke();
                    })
                    .ValidateFailure(null)
                    .ValidateTimeOut(null)
                    .ValidateCouldNotConnect(null)
                    .ValidateUpdateTheApp()
                    .ValidateServerRunningOldVersion(null);
                });
            },
            null);
        },
        null);
    }

    /// <summary>
    /// An ancient at level 0 is bought straight away with no success callback. An upgraded ancient
    /// first shows the upgrade popup, whose done is passed on as the success callback.
    /// </summary>
    private void OnUpgradePressed(AncientUnitSelection data)
    {
        if (data.UpgradeLevel > 0)
        {
            UIController.instance.otherPopupManager.CreateUpgradeAncientPopup(data, done =>
            {
                PurchaseAncientUpgrade(data, done);
            }, null);
        }
        else
        {
            PurchaseAncientUpgrade(data, null);
        }
    }

    private void BlockListScreen(bool state)
    {
        _blockScrollCollider.enabled = state;
    }

    /// <summary>
    /// The count is panel width divided by cell width, truncated. A 700-wide panel with 200-wide
    /// cells gives 3, and a panel no wider than one cell gives 1.
    /// </summary>
    private int GetNumberOfCellsThatCanFit()
    {
        int nrOfCells = 1;
        float scrollViewWidth = _ancientsListView.rootPanel.width;
        float cellWidth = _ancientCellPrefab.widget.width;

        if (scrollViewWidth > cellWidth)
        {
            nrOfCells = (int)(scrollViewWidth / cellWidth);
        }
        return nrOfCells;
    }

    /// <summary>
    /// Re-enables any BoxCollider on the returned transforms, then clears the function so a second
    /// call does nothing.
    /// </summary>
    private void HideNotificationsPopup()
    {
        if (_notificationsPopupCloseFunc != null)
        {
            var transforms = _notificationsPopupCloseFunc.Invoke();
            foreach (var popTransform in transforms)
            {
                var popCollider = popTransform.GetComponent<BoxCollider>();
                if (popCollider != null)
                {
                    popCollider.enabled = true;
                }
            }
            _notificationsPopupCloseFunc = null;
        }
    }
    #endregion
}
