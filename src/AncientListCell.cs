/*
 * Shows one row of ancient icons in a scrolling list, together with the detail panel under them.
 * Init runs once per row and creates a fixed number of AncientCell children spaced across the
 * scroll view's width. SetCell then binds the row to list data: it shows as many children as the
 * container has ancients and hides the rest. A click on an icon goes through OnAncientClicked,
 * which raises the container's selection event for the detail panel and asks the container to
 * expand this row.
 */
using System.Collections.Generic;
using PelmeTra;
using UnityEngine;

public class AncientListCell : MonoBehaviour
{
    [SerializeField] private AncientCell _ancientCellPrefab;
    [SerializeField] private UIWidget _ancientListCellWidget;
    [SerializeField] private UIWidget _eventWidget;

    [SerializeField] private AncientInfoCell _ancientInfoCell;


    private float _scrollViewWidth;
    private float _cellWidth;

    public AncientInfoCell ancientInfoCell
    {
        get { return _ancientInfoCell; }
    }

    public List<AncientCell> currentAncientCells
    {
        get { return _currentAncientCells; }
    }

    public AncientsSelectContainer.AncientsListAdapter.AncientCellContainerObject ancientContainer
    {
        get { return _ancientContainer; }
    }

    private AncientsSelectContainer.AncientsListAdapter.AncientCellContainerObject _ancientContainer;
    private List<AncientCell> _currentAncientCells = new List<AncientCell>();


    public void Init(ScrollView scrollView, AncientCell cellPrefab, int count)
    {
        _ancientInfoCell.Init(scrollView);


        // Drags and presses on the row's event widget are passed to the scroll view, so the list
        // still scrolls when touched here.
        UIEventListener.Get(_eventWidget.cachedGameObject).onDrag = (a, b) => scrollView.uiScrollView.Drag();
        UIEventListener.Get(_eventWidget.cachedGameObject).onPress = (obj, pressed) => scrollView.uiScrollView.Press(pressed);


        _ancientListCellWidget.width = (int)scrollView.rootPanel.width;
        _scrollViewWidth = scrollView.rootPanel.width;
        // Spacing uses the width of the serialized _ancientCellPrefab, not the cellPrefab
        // argument.
        _cellWidth = _ancientCellPrefab.widget.width;


        for (int i = 0; i < count; i++)
        {
            var cellObject = NGUITools.AddChild(gameObject, cellPrefab.gameObject).GetComponent<AncientCell>();
            cellObject.widget.cachedTransform.localPosition = GetCellPositionForIndex(i, count);
            cellObject.InitCell(OnAncientClicked);
            _currentAncientCells.Add(cellObject);
        }
    }

    /// <summary>
    /// Moves the SelectAncient subscription from the previous container to this one. It then walks
    /// a copy of the ancients and pushes any with Clicked set to the detail panel; if several have
    /// it set, the last one wins.
    /// </summary>
    public bool SetCell(AncientsSelectContainer.AncientsListAdapter.AncientCellContainerObject ancientContainer)
    {
        if (_ancientContainer != null) {
            _ancientContainer.SelectedAncientAction -= _ancientInfoCell.SelectAncient;
        }

        _ancientContainer = ancientContainer;
        _ancientContainer.SelectedAncientAction += _ancientInfoCell.SelectAncient;
        List<AncientCellObject> cellObjects = new List<AncientCellObject>(ancientContainer.ancients);


        for (int i = 0; i < _currentAncientCells.Count; i++)
        {
            if (i < cellObjects.Count) {
                _currentAncientCells[i].gameObject.SetActive(true);
                _currentAncientCells[i].SetUpCell(cellObjects[i]);
                if (cellObjects[i].Clicked) {
                    _ancientInfoCell.SelectAncient(cellObjects[i]);
                }
            } else {
                _currentAncientCells[i].gameObject.SetActive(false);
            }
        }
        var _shouldAnimate = _ancientInfoCell.SetCell(ancientContainer);
        _eventWidget.UpdateAnchors();

        return _shouldAnimate;
    }

    public void OnAncientClicked(AncientCellObject clickedAncient)
    {
        _ancientContainer.SelectedAncientAction.SafeInvoke(clickedAncient);

        // The check uses the ancient that was current before this click. Expansion is requested
        // when the row is collapsed or the same ancient is clicked again; switching ancients in an
        // open row only changes the selection.
        if (!_ancientContainer.Expanded || _ancientContainer.currentAncientCellObject == clickedAncient) {
            _ancientContainer.ExpandAndCloseAllOtherAction.Invoke(_ancientContainer);
        }
        _ancientContainer.currentAncientCellObject = clickedAncient;
    }

    [JetBrains.Annotations.UsedImplicitlyAttribute]
    private void OnDestroy() {
        if (_ancientContainer != null) {
            _ancientContainer.SelectedAncientAction -= _ancientInfoCell.SelectAncient;
        }
    }

    public Vector3 GetCellPositionForIndex(int index, int max)
    {
        if (index <= max - 1)
        {

            // Centres the cells with equal gaps: width 600, cell 100 and max 3 give a gap of
            // (600-300)/4 = 75, so x is -175, 0 and 175. An index past max-1 gets the origin.
            return new Vector3(  ((_scrollViewWidth / 2f) * -1 + _cellWidth / 2 + _cellWidth * (index)) + (_scrollViewWidth - ((max) * _cellWidth)) / (max + 1) * (index+1) , 0, 0);


        }
        return Vector3.zero;
    }




    /// <summary>
    /// Data for one ancient drawn by a cell; Clicked marks the ancient to select when the row is
    /// bound.
    /// </summary>
    public class AncientCellObject
    {
        public AncientUnitSelection ancientUnitSelectionData = new AncientUnitSelection();
        public bool Clicked;
        public Sprite AncientTexture = new Sprite();

        public System.Action<AncientCellObject> RefreshAction;
    }
}
