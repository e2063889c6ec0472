/*
 * Fills a scroll view with the units of the selected titan: a header followed by rows holding as
 * many unit cells as fit the panel width. Awake subscribes to the profile's titan-selection event
 * and binds a UnitsListAdapter to _contentList. Each selection change recomputes the cells per
 * row, empties the list and loads the unit icons asynchronously. Once the icons arrive, the rows
 * are rebuilt and the view scrolls to the top. The nested adapter turns each item into a header or
 * row container and coordinates expanded rows and the single selected unit.
 */
using Seltalio.Common.UI;
using System;
using System.Collections.Generic;
using static UIMappings;
using UnityEngine;

public class UnitsSelectContainer : MonoBehaviour
{
    [SerializeField]
    private ScrollView _unitsListView;

    [SerializeField]
    private TextCellUnitsList _texrCellUnitsListPRefab;

    [SerializeField]
    private UnitListCell _unitListCellPrefab;

    [SerializeField]
    private UnitCell _unitCellPrefab;

    [SerializeField]
    private BoxCollider _blockScrollCollider;

    private UnitsListAdapter _adapter;
    /// <summary>
    /// Shared with the adapter and only cleared and refilled, never replaced, so the adapter reads
    /// the current content.
    /// </summary>
    private readonly List<UnitsListAdapter.IUnitCellContainer> _contentList = new List<UnitsListAdapter.IUnitCellContainer>();

    void Awake()
    {
        // The subscription added here is removed in OnDestroy.
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged += UpdateScrollData;
        _unitsListView.rootPanel.UpdateAnchors();
        _adapter = new UnitsListAdapter(_contentList, _unitListCellPrefab, _unitCellPrefab, _texrCellUnitsListPRefab, _unitsListView);
        _unitsListView.SetAdapter(_adapter);
    }

    void OnDestroy()
    {
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged -= UpdateScrollData;
    }

    public void UpdateScrollData(TitanSelection selection)
    {
        // Anchors are updated first so the panel width read by GetNumberOfCellsThatCanFit reflects
        // the current layout.
        _unitsListView.rootPanel.UpdateAnchors();
        _blockScrollCollider.enabled = false;

        // Stored on the adapter so row containers created afterwards are initialized with this
        // count.
        _adapter.nrOfCells = GetNumberOfCellsThatCanFit();
        SetListContent(_adapter.nrOfCells, selection);

    }

    private void BlockListScreen(bool state)
    {
        _blockScrollCollider.enabled = state;
    }

    private void SetListContent(int nrOfCells, TitanSelection titanSelected)
    {
        // The list stays empty until the icon callback runs and adds the header and rows.
        _contentList.Clear();

        GetUnitTextures(titanSelected.Titan, allUnitsList =>
        {
            var unitCellObjects = new List<UnitListCell.UnitCellObject>(nrOfCells);
            var unitsList = titanSelected.Titan.units;
            _contentList.Add(new UnitsListAdapter.UnitsHeader()
            {
                TypeText = Strings.Get(StringID.UNIT_SCREEN_STANDARD)
            });
            for (int i = 0; i < unitsList.Count; i++)
            {
                unitCellObjects.Add(new UnitListCell.UnitCellObject()
                {
                    unitData = unitsList[i],
                    unlocked = GameManager.instance.TutorialManager.IsUnitUnlocked(unitsList[i].ID),
                    isNewInTheList = GameManager.instance.TutorialManager.IsUnitNew(unitsList[i].ID),
                    unitTexture = allUnitsList[i],
                    index = i
                });

                // A row closes when it reaches nrOfCells or at the last unit. With nrOfCells 3 and
                // 7 units, rows close after units 3, 6 and 7, giving 3, 3 and 1 cells. A fresh
                // list follows each row, so rows share no list. nrOfCells is at least 1, so the
                // modulo never divides by zero.
                if (unitCellObjects.Count % nrOfCells == 0 || (i == allUnitsList.Count - 1 && unitCellObjects.Count > 0))
                {
                    _contentList.Add(new UnitsListAdapter.UnitCellContainerObject(unitCellObjects, BlockListScreen));
                    unitCellObjects = new List<UnitListCell.UnitCellObject>(nrOfCells);
                }
            }
            // Runs inside the callback, after the rows are in place.
            _unitsListView.SetSelection( // Scroll to top
                0,
                ContainerPivot.Top,
                0);
        });
    }

    private void GetUnitTextures(Titan TitanData, Action<List<Sprite>> callback)
    {
        // Loads the titan's icon set asynchronously, then collects one sprite per unit in the
        // order of Titan.units. The sprite list therefore lines up index for index with the units
        // in SetListContent.
        KAssetManager.GetAssets(manager => { manager.GetTitanUnitsIconsAsync(TitanData.titanData, unitOrbIconController => {
            var unitSprites = new List<Sprite>(TitanData.units.Count);
            foreach (var unit in TitanData.units)
            {
                unitSprites.Add(unitOrbIconController.GetSprite(unit.ID));
            }
            callback.SafeInvoke(unitSprites);
        });
        }, null);
    }

    /// <summary>
    /// Truncates the ratio of panel width to cell width: a 700-wide panel and a 200-wide cell give
    /// 3. A panel no wider than one cell gives 1.
    /// </summary>
    private int GetNumberOfCellsThatCanFit()
    {
        var nr = 1;
        var scrollpannelWidth = _unitsListView.rootPanel.width;
        var sheetPrefabWidth = _unitCellPrefab.GetComponent<UIWidget>().width;
        if (scrollpannelWidth > sheetPrefabWidth)
            nr = (int) (scrollpannelWidth/sheetPrefabWidth);

        return nr;
    }

    public class UnitsListAdapter : ListAdapter<UnitsListAdapter.IUnitCellContainer>
    {
        /// <summary>
        /// Rows recorded by CloseOtherExpanded; after each call it holds obj or nothing.
        /// </summary>
        private LinkedList<UnitCellContainerObject> expandedObjects;
         public ScrollView scrollView;
        private UnitListCell unitsListPrefab;
        private TextCellUnitsList unitsHeader;
        private UnitCell unitCellPrefab;
        /// <summary>
        /// The one selected unit across all rows, or null.
        /// </summary>
        private UnitListCell.UnitCellObject SelectedCell;
        public int nrOfCells = 1;

        public UnitsListAdapter(List<IUnitCellContainer> unitsList, UnitListCell unitsListPrefab, UnitCell unitCellPrefab, TextCellUnitsList unitsHeader, ScrollView unitsScrollView)
            : base(unitsList)
        {
            this.unitsListPrefab = unitsListPrefab;
            this.unitCellPrefab = unitCellPrefab;
            this.unitsHeader = unitsHeader;
            scrollView = unitsScrollView;

            expandedObjects = new LinkedList<UnitCellContainerObject>();
        }

        /// <summary>
        /// Walks the recorded rows one at a time, collapsing each expanded row other than obj. A
        /// row with an ExpandAction gets recursive as its continuation, so the walk resumes only
        /// when that action calls it. A row without one is flagged collapsed and the walk moves on
        /// at once. The walk ends at the list's end or at obj, and then obj's own ExpandAction runs
        /// with no continuation.
        /// </summary>
        public void CloseOtherExpanded(UnitCellContainerObject obj)
        {
            LinkedListNode<UnitCellContainerObject> node = expandedObjects.First;
            Action recursive = null;
            recursive = () =>
            {
                if (node != null && node.Value != obj)
                {
                    var closingObj = node.Value;
                    // The node is advanced before any action runs, because the continuation may be
                    // invoked from inside that action.
                    node = node.Next; 
                    // A node that is already collapsed is passed over.
                    if (closingObj.Expanded)
                    {
                        if (closingObj.ExpandAction != null)
                        {
                            closingObj.ExpandAction.Invoke(closingObj, recursive);
                        }
                        else
                        {
                            closingObj.Expanded = false;
                            recursive();
                        }
                    }
                    else
                    {
                        recursive();
                    }
                }
                else
                {
                    expandedObjects.Clear();
                    // obj is recorded only when currently collapsed, so an already expanded obj
                    // leaves the list empty.
                    if (!obj.Expanded)
                    {
                        expandedObjects.AddFirst(obj);
                    }
                    obj.ExpandAction.SafeInvoke(obj, null);
                    return;
                }
            };
            recursive();
        }

        /// <summary>
        /// Toggles the selection. The previous cell is cleared and refreshed first. Picking the
        /// same cell again leaves nothing selected; any other cell becomes the selection.
        /// </summary>
        private void SelectUnit(UnitListCell.UnitCellObject cell)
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

        /// <summary>
        /// Headers report 0, rows 1 and any other item -1.
        /// </summary>
        public override int GetModelType(int index)
        {
            if(GetItem(index) is UnitsHeader)
                return 0;
            else if(GetItem(index) is UnitCellContainerObject)
                return 1;

            return -1;
        }

        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            var item = GetItem(dataIndex);

            if (item is UnitCellContainerObject)
            {
                var obj = (UnitCellContainerObject)item;
                // A container is built from the prefab only when none is passed in. The row
                // component is cached in tag so reused containers skip GetComponent.
                if (container == null)
                {
                    var go = unitsListPrefab.gameObject;
                    container = new Container(go);
                    var cmp = container.model.GetComponent<UnitListCell>();

                    cmp.Init(scrollView, unitCellPrefab,nrOfCells);
                    
                    container.tag = cmp;
                    container.Measure();
                }

                // Wired for each row bound, as a recycled container may be given another row.
                obj.ExpandAndCloseAllOtherAction = CloseOtherExpanded;

                // Cleared before adding so binding the same row repeatedly leaves exactly one
                // SelectUnit handler.
                obj.SelectedUnitAction = null;
                obj.SelectedUnitAction += SelectUnit;

                obj.Index = dataIndex;
                UnitListCell unitcmp = (UnitListCell)container.tag;
                container.isMeasured = unitcmp.SetCell(obj);
            }
            else if (item is UnitsHeader)
            {
                var obj = (UnitsHeader)item;
                if (container == null)
                {
                    var go = unitsHeader.gameObject;
                    container = new Container(go);
                    var cmp = container.model.GetComponent<TextCellUnitsList>();

                    cmp.Init(scrollView);
                    container.tag = cmp;
                }
                TextCellUnitsList unitcmp = (TextCellUnitsList)container.tag;
                unitcmp.SetCell(obj);
            }
            return container;
        }

        /// <summary>
        /// Marker interface that lets the content list hold both headers and rows.
        /// </summary>
        public interface IUnitCellContainer
        {
        }

        public class UnitsHeader : IUnitCellContainer
        {
            public string TypeText;
        }

        public class UnitCellContainerObject : ScrollViewAnimateHeight.IScrollAnimateable, IUnitCellContainer
        {
            public List<UnitListCell.UnitCellObject> units;
            public UnitListCell.UnitCellObject currentUnit = new UnitListCell.UnitCellObject();
            /// <summary>
            /// Called by CloseOtherExpanded with this row and a continuation, which is null when
            /// this row is the target.
            /// </summary>
            public Action<ScrollViewAnimateHeight.IScrollAnimateable, Action> ExpandAction;

            public Action<UnitCellContainerObject> ExpandAndCloseAllOtherAction;
            public Action<UnitListCell.UnitCellObject> SelectedUnitAction;
            public Action<bool> blockScreenAction { get; set; }

            public bool Expanded { get; set; }
            public int Index { get; set; }

            public UnitCellContainerObject(List<UnitListCell.UnitCellObject> units, Action<bool> blockScreenAction)
            {
                this.units = units;
                this.blockScreenAction = blockScreenAction;
            }
        }
    }
}
