/*
 * Lays out a fixed row of unit cells across the scroll view width and links them to the info cell
 * below. Init creates count cells once, spaces them evenly, and forwards drag and press from the
 * event widget to the scroll view. SetCell shows one cell per unit in the container, hides the
 * rest, and rebinds the info cell to the container's SelectedUnitAction. A click invokes
 * SelectedUnitAction and may toggle expansion through ExpandAndCloseAllOtherAction.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Seltalio.Common.UI;
using System.Linq;

public class UnitListCell : MonoBehaviour {
	/// <summary>
	/// This per-unit state is shared with UnitCell. RefreshAction lets the owner make the cell
	/// currently showing this object redraw itself.
	/// </summary>
	public class UnitCellObject
	{
		public UnitData unitData = new UnitData();
		public bool unlocked;
		public bool isNewInTheList;
		public bool Clicked;
		public Sprite unitTexture = new Sprite();

		public Action<UnitCellObject> RefreshAction;
		public int index;
	}

	[SerializeField]
	private UIWidget _unitListCellWidget;
	[SerializeField]
	private UnitInfoCell _unitInfoCell;
	[SerializeField]
	private UIWidget _eventWidget;

	private float _scrollViewWidth;
	private float _cellWidth;

	private UnitsSelectContainer.UnitsListAdapter.UnitCellContainerObject _unitContainer;
	
	private List<UnitCell> _currentUnitCells = new List<UnitCell>();

	public void Init(ScrollView scrollView, UnitCell cellPrefab, int count)
	{
		_unitInfoCell.Init(scrollView);

		// These handlers are assigned with = rather than +=, so calling Init again replaces them
		// instead of adding more.
		UIEventListener.Get (_eventWidget.cachedGameObject).onDrag = delegate { scrollView.uiScrollView.Drag (); };
		UIEventListener.Get (_eventWidget.cachedGameObject).onPress = delegate (GameObject obj,bool pressed) {scrollView.uiScrollView.Press (pressed);};

		_unitListCellWidget.width = (int)scrollView.rootPanel.width;
		this._scrollViewWidth = scrollView.rootPanel.width;
		this._cellWidth = cellPrefab.widget.width;

		for (int i = 0; i < count; i++) 
		{
			var temp = NGUITools.AddChild (this.gameObject, cellPrefab.gameObject).GetComponent<UnitCell>();
			temp.widget.cachedTransform.localPosition = GetCellPositionForIndex (i, count);
			temp.InitCell(OnUnitClicked);
			_currentUnitCells.Add(temp);
		}
	}


	public bool SetCell(UnitsSelectContainer.UnitsListAdapter.UnitCellContainerObject unitContainer)
	{
		if (_unitContainer != null)
		{
			_unitContainer.SelectedUnitAction -= _unitInfoCell.SelectUnit;
		}
		
		_unitContainer = unitContainer;
		_unitContainer.SelectedUnitAction += _unitInfoCell.SelectUnit;

		var units = new List<UnitListCell.UnitCellObject>(unitContainer.units);

		// If the container has more units than the cells created in Init, the extra units are not
		// shown.
		for (int i = 0; i < _currentUnitCells.Count; i++)
		{
			if (i < units.Count)
			{
				_currentUnitCells[i].gameObject.SetActive(true);
				_currentUnitCells[i].SetUpCell(units[i]);
				
				// A unit already marked Clicked goes straight to the info cell, so a recycled row
				// keeps its selection.
				if (units[i].Clicked)
				{
					_unitInfoCell.SelectUnit(units[i]);
				}
			}
			else
			{
				_currentUnitCells[i].gameObject.SetActive(false);
			}
		}
		
		var result = _unitInfoCell.SetCell(unitContainer);
		_eventWidget.UpdateAnchors ();
		
		return result;
	}

	private void OnUnitClicked(UnitCellObject clickedUnit)
	{
		_unitContainer.SelectedUnitAction.SafeInvoke(clickedUnit);

		// Expansion toggles when the row is collapsed or the same unit is clicked again. Clicking
		// a different unit in an open row only changes the info shown.
		if (!_unitContainer.Expanded || _unitContainer.currentUnit == clickedUnit)
		{
			_unitContainer.ExpandAndCloseAllOtherAction(_unitContainer);
		}
		_unitContainer.currentUnit = clickedUnit;
	}

	private void OnDestroy()
	{
		if (_unitContainer != null)
		{
			_unitContainer.SelectedUnitAction -= _unitInfoCell.SelectUnit;
		}
	}

	/// <summary>
	/// Cells get equal gaps of (width - max*cellWidth)/(max+1). Example: width 600, cellWidth 100
	/// and max 4 give a gap of 40. Index 0 lands at -300+50+0+40 = -210 and index 3 at
	/// -300+50+300+160 = 210. An index at or past max returns zero.
	/// </summary>
	public Vector3 GetCellPositionForIndex (int index, int max)
	{
		var retVal = Vector3.zero;
		
		if (index <= max - 1) 
		{
			retVal = new Vector3 ((_scrollViewWidth/2) * -1 + _cellWidth/2 + _cellWidth * index + (_scrollViewWidth - (max * _cellWidth)) / (max+1) * (index + 1), 0, 0);
		}

		return retVal;
	}
}
