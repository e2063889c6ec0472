/*
 * The spells list is rebuilt on each titan selection change: UpdateScrollData measures how many
 * cells fit, then SetListContent clears the shared _contentList and refills it once
 * GetSpellTextures has the icon sprites. The adapter turns each row object into a SpellListCell
 * container. It wires each row's expand and select callbacks to CloseOtherExpanded and
 * SelectSpell, which keep track of the expanded row and the one selected cell across all rows.
 * BlockListScreen is handed to every row so a row can switch the scroll-blocking collider. Awake
 * subscribes to the selection event and OnDestroy unsubscribes.
 */
using Seltalio.Common.UI;
using System;
using System.Collections.Generic;
using static UIMappings;
using UnityEngine;

/// <summary>
/// The spells tab of the deck popup, the mirror of UnitsSelectContainer: a header row followed by
/// rows of spell cells for the selected titan, as many cells a row as fit across the panel.
/// </summary>
public class SpellsSelectContainer : MonoBehaviour
{
    [SerializeField]
    private ScrollView _spellsListView;

    [SerializeField]
    private TextCellUnitsList _textCellSpellsListPrefab;

    [SerializeField]
    private SpellListCell _spellListCellPrefab;

    [SerializeField]
    private SpellCell _spellCellPrefab;

    /// <summary>
    /// Enabled while a row asks to block the list; each refresh turns it off again.
    /// </summary>
    [SerializeField]
    private BoxCollider _blockScrollCollider;

    private SpellsListAdapter _adapter;
    private readonly List<SpellsListAdapter.ISpellCellContainer> _contentList = new List<SpellsListAdapter.ISpellCellContainer>();

    void Awake()
    {
        // Awake only subscribes and sets up the adapter; it adds no rows itself.
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged += UpdateScrollData;
        // Anchors are updated here and again before each refresh, so the panel width read by
        // GetNumberOfCellsThatCanFit comes from the current layout.
        _spellsListView.rootPanel.UpdateAnchors();
        _adapter = new SpellsListAdapter(_contentList, _spellListCellPrefab, _spellCellPrefab, _textCellSpellsListPrefab, _spellsListView);
        _spellsListView.SetAdapter(_adapter);
    }

    void OnDestroy()
    {
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged -= UpdateScrollData;
    }

    public void UpdateScrollData(TitanSelection selection)
    {
        _spellsListView.rootPanel.UpdateAnchors();
        _blockScrollCollider.enabled = false;

        // Stored on the adapter before the rows are built, because GetContainer hands it to each
        // newly created row cell; containers created earlier keep the count they were given.
        _adapter.nrOfCells = GetNumberOfCellsThatCanFit();
        SetListContent(_adapter.nrOfCells, selection);
    }

    private void BlockListScreen(bool state)
    {
        _blockScrollCollider.enabled = state;
    }

    /// <summary>
    /// Rows are added only when the icons have loaded, in the order of the titan's spells.
    /// </summary>
    private void SetListContent(int nrOfCells, TitanSelection titanSelected)
    {
        // Cleared at once, but filled only inside the texture callback, so the list stays empty
        // until the icons arrive.
        _contentList.Clear();

        GetSpellTextures(titanSelected.Titan, spellTextures =>
        {
            var spellCellObjects = new List<SpellListCell.SpellCellObject>(nrOfCells);
            var spellsList = titanSelected.Titan.spells;
            _contentList.Add(new SpellsListAdapter.SpellsHeader()
            {
                TypeText = Strings.Get(StringID.SPELL_SCREEN_STANDARD)
            });
            // spellTextures[i] matches spellsList[i] because GetSpellTextures adds one sprite per
            // spell in the same order. With 7 spells and 3 cells a row, rows close at i = 2, 5 and
            // 6, giving rows of 3, 3 and 1.
            for (int i = 0; i < spellsList.Count; i++)
            {
                spellCellObjects.Add(new SpellListCell.SpellCellObject()
                {
                    spellData = spellsList[i],
                    unlocked = GameManager.instance.TutorialManager.IsSpellUnlocked(spellsList[i].ID),
                    isNewInTheList = GameManager.instance.TutorialManager.IsSpellNew(spellsList[i].ID),
                    spellTexture = spellTextures[i]
                });

                // A row closes when it is full or at the last spell.
                if (spellCellObjects.Count % nrOfCells == 0 || i == spellsList.Count - 1)
                {
                    _contentList.Add(new SpellsListAdapter.SpellCellContainerObject(spellCellObjects, BlockListScreen));
                    // Each row gets its own list, so no two row objects share cells.
                    spellCellObjects = new List<SpellListCell.SpellCellObject>(nrOfCells);
                }
            }
            // After a refill the view scrolls back to the top.
            _spellsListView.SetSelection(0, ContainerPivot.Top, 0);
        });
    }

    private void GetSpellTextures(Titan titan, Action<List<Sprite>> callback)
    {
        // GetAssets gets no completion callback; the sprites reach the caller only when
        // GetSpellIconsAsync answers.
        KAssetManager.GetAssets(manager => { manager.GetSpellIconsAsync(spellOrbIconController => {
            var spellSprites = new List<Sprite>(titan.spells.Count);
            foreach (var spell in titan.spells)
            {
                spellSprites.Add(spellOrbIconController.GetSprite(spell.ID));
            }
            callback.SafeInvoke(spellSprites);
        });
        }, null);
    }

    /// <summary>
    /// How many spell cells fit in one row, never fewer than 1.
    /// </summary>
    private int GetNumberOfCellsThatCanFit()
    {
        // The count is the panel width divided by the cell width, truncated: a 700-wide panel with
        // 200-wide cells gives 3. A panel no wider than one cell keeps 1.
        var nr = 1;
        var scrollpannelWidth = _spellsListView.rootPanel.width;
        var cellWidth = _spellCellPrefab.widget.width;
        if (scrollpannelWidth > cellWidth)
            nr = (int) (scrollpannelWidth/cellWidth);

        return nr;
    }

    public class SpellsListAdapter : ListAdapter<SpellsListAdapter.ISpellCellContainer>
    {
        /// <summary>
        /// The rows known to be expanded; CloseOtherExpanded empties it and then holds at most the
        /// row it opens.
        /// </summary>
        private LinkedList<SpellCellContainerObject> expandedObjects;
        public ScrollView scrollView;
        private SpellListCell spellsListPrefab;
        private TextCellUnitsList spellsHeader;
        private SpellCell spellCellPrefab;
        /// <summary>
        /// Shared by every row, so selecting a cell in one row clears the highlight left in
        /// another.
        /// </summary>
        private SpellListCell.SpellCellObject SelectedCell;
        public int nrOfCells = 1;

        public SpellsListAdapter(List<ISpellCellContainer> spellsList, SpellListCell spellsListPrefab, SpellCell spellCellPrefab, TextCellUnitsList spellsHeader, ScrollView spellsScrollView)
            : base(spellsList)
        {
            this.spellsListPrefab = spellsListPrefab;
            this.spellCellPrefab = spellCellPrefab;
            this.spellsHeader = spellsHeader;
            scrollView = spellsScrollView;

            expandedObjects = new LinkedList<SpellCellContainerObject>();
        }

        /// <summary>
        /// Closes the other expanded rows one after another, then toggles obj, as the units list
        /// does.
        /// </summary>
        public void CloseOtherExpanded(SpellCellContainerObject obj)
        {
            // node is advanced before ExpandAction runs, and recursive is passed as that action's
            // callback. The next row closes only once the previous one reports it is done. Rows
            // with no ExpandAction are just marked closed.
            LinkedListNode<SpellCellContainerObject> node = expandedObjects.First;
            Action recursive = null;
            recursive = () =>
            {
                if (node != null && node.Value != obj)
                {
                    var closingObj = node.Value;
                    node = node.Next;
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
                    // obj is recorded only when it is about to open; if it is already expanded,
                    // the toggle below closes it and the list stays empty.
                    expandedObjects.Clear();
                    if (!obj.Expanded)
                    {
                        expandedObjects.AddFirst(obj);
                    }
                    // A null callback is passed because nothing follows the last toggle.
                    obj.ExpandAction.SafeInvoke(obj, null);
                }
            };
            recursive();
        }

        /// <summary>
        /// Clicking the selected cell again deselects it; clicking another moves the highlight.
        /// </summary>
        private void SelectSpell(SpellListCell.SpellCellObject cell)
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
        /// Model type ids: 0 is a header, 1 is a spell row, -1 is anything else.
        /// </summary>
        public override int GetModelType(int index)
        {
            if (GetItem(index) is SpellsHeader)
                return 0;
            else if (GetItem(index) is SpellCellContainerObject)
                return 1;

            return -1;
        }

        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            var item = GetItem(dataIndex);

            if (item is SpellCellContainerObject)
            {
                var obj = (SpellCellContainerObject)item;
                // Containers are reused; Init, Measure and the cell count run only when a
                // container is first made.
                if (container == null)
                {
                    container = new Container(spellsListPrefab.gameObject);
                    var cmp = container.model.GetComponent<SpellListCell>();

                    cmp.Init(scrollView, spellCellPrefab, nrOfCells);

                    container.tag = cmp;
                    container.Measure();
                }

                // Callbacks are set on every bind because row objects are recreated on each
                // refresh. Clearing SelectedSpellAction before += keeps it to one SelectSpell
                // handler, even when the same object is bound again.
                obj.ExpandAndCloseAllOtherAction = CloseOtherExpanded;
                obj.SelectedSpellAction = null;
                obj.SelectedSpellAction += SelectSpell;

                obj.Index = dataIndex;
                SpellListCell spellcmp = (SpellListCell)container.tag;
                // The container's measured state follows what SetCell reports.
                container.isMeasured = spellcmp.SetCell(obj);
            }
            else if (item is SpellsHeader)
            {
                var obj = (SpellsHeader)item;
                if (container == null)
                {
                    container = new Container(spellsHeader.gameObject);
                    var cmp = container.model.GetComponent<TextCellUnitsList>();

                    cmp.Init(scrollView);
                    container.tag = cmp;
                }
                // The header row is the units list's text cell, which takes its text as a units
                // header.
                ((TextCellUnitsList)container.tag).SetCell(new UnitsSelectContainer.UnitsListAdapter.UnitsHeader { TypeText = obj.TypeText });
            }
            return container;
        }

        public interface ISpellCellContainer
        {
        }

        public class SpellsHeader : ISpellCellContainer
        {
            public string TypeText;
        }

        public class SpellCellContainerObject : ScrollViewAnimateHeight.IScrollAnimateable, ISpellCellContainer
        {
            public List<SpellListCell.SpellCellObject> spells;
            /// <summary>
            /// A default cell object, so the field is never null before a spell is chosen.
            /// </summary>
            public SpellListCell.SpellCellObject currentSpell = new SpellListCell.SpellCellObject();
            /// <summary>
            /// Called with the row and a callback to run when the expand or close finishes;
            /// CloseOtherExpanded passes its next step there.
            /// </summary>
            public Action<ScrollViewAnimateHeight.IScrollAnimateable, Action> ExpandAction;

            public Action<SpellCellContainerObject> ExpandAndCloseAllOtherAction;
            public Action<SpellListCell.SpellCellObject> SelectedSpellAction;
            public Action<bool> blockScreenAction { get; set; }

            public bool Expanded { get; set; }
            /// <summary>
            /// Set to the row's position in _contentList each time it is bound.
            /// </summary>
            public int Index { get; set; }

            public SpellCellContainerObject(List<SpellListCell.SpellCellObject> spells, Action<bool> blockScreenAction)
            {
                this.spells = spells;
                this.blockScreenAction = blockScreenAction;
            }
        }
    }
}
