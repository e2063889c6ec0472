/*
 * Lays out a row of SpellCell instances across the scroll view's width, with a SpellInfoCell that
 * expands beneath them. Init creates a fixed number of cells once. SetCell binds them to a
 * container's spells, hiding any spare cells. Cell clicks go back to the container's events, which
 * the info cell follows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpellListCell : MonoBehaviour
{
	public class SpellCellObject
	{
		public bool unlocked;
		public bool isNewInTheList;
		public bool Clicked;
		public SpellData spellData = new CannonSpellData();
		public Sprite spellTexture = new Sprite();
		
		#region Events

		public Action<SpellCellObject> RefreshAction;
		#endregion
	};

	[SerializeField] private SpellCell _spellCellPrefab = null;
	[SerializeField] private UIWidget _spellListCellWidget = null;
	[SerializeField] private UIWidget _eventWidget = null;
	[SerializeField] private SpellInfoCell _spellInfoCell = null;

	//Cell size
	private float _scrollViewWidth;
	/// <summary>
	/// Cell spacing uses the width of the serialized _spellCellPrefab widget, while Init
	/// instantiates the prefab passed in.
	/// </summary>
	private float _cellWidth;

	private SpellsSelectContainer.SpellsListAdapter.SpellCellContainerObject _spellContainer;
	private List<SpellCell> _currentSpellCells = new List<SpellCell>();

	/// <summary>
	/// Drag and press events on the event widget are forwarded to the scroll view, so gestures over
	/// the row still scroll the list.
	/// </summary>
	public void Init(ScrollView scrollView, SpellCell cellPrefab, int count)
	{
		_spellInfoCell.Init(scrollView);

		UIEventListener.Get(_eventWidget.cachedGameObject).onDrag = (GameObject go, Vector2 vector2) =>
		{
			scrollView.uiScrollView.Drag();
		};

		UIEventListener.Get(_eventWidget.cachedGameObject).onPress = (GameObject obj, bool pressed) =>
		{
			scrollView.uiScrollView.Press(pressed);
		};

		_spellListCellWidget.width = (int)scrollView.rootPanel.width;
		_scrollViewWidth = scrollView.rootPanel.width;
		_cellWidth = _spellCellPrefab.widget.width;

		for (int i = 0; i < count; i++)
		{
			var cell = NGUITools.AddChild(gameObject, cellPrefab.gameObject).GetComponent<SpellCell>();
			cell.widget.cachedTransform.localPosition = GetCellPositionForIndex(i, count);
			cell.InitCell(OnSpellClicked);
			_currentSpellCells.Add(cell);
		}
	}

	public bool SetCell(SpellsSelectContainer.SpellsListAdapter.SpellCellContainerObject spellContainer)
	{
		// SelectedSpellAction is moved from the old container to the new one, so the info cell
		// follows only the bound row.
		if (_spellContainer != null) { _spellContainer.SelectedSpellAction -= _spellInfoCell.SelectSpell; }
		_spellContainer = spellContainer;
		_spellContainer.SelectedSpellAction += _spellInfoCell.SelectSpell;

		// With 5 cells and 3 spells, cells 0 to 2 are shown and cells 3 and 4 are deactivated. Any
		// spell already marked Clicked fills the info cell straight away.
		var spellsList = new List<SpellCellObject>(spellContainer.spells);
		for (int i = 0; i < _currentSpellCells.Count; i++)
		{
			if (i < spellsList.Count)
			{
				_currentSpellCells[i].gameObject.SetActive(true);
				_currentSpellCells[i].SetUpCell(spellsList[i]);
				//spell info cell set to selected on start, when this spell is clicked 
				if (spellsList[i].Clicked)
				{
					_spellInfoCell.SelectSpell(spellsList[i]);
				}
			}
			else
			{
				_currentSpellCells[i].gameObject.SetActive(false);
			}
		}

		bool anyInfoCell = _spellInfoCell.SetCell(spellContainer);


		_eventWidget.UpdateAnchors();

		return anyInfoCell;
	}

	public void OnSpellClicked(SpellCellObject clickedSpell)
	{
		_spellContainer.SelectedSpellAction.SafeInvoke(clickedSpell);

		// The expand action fires when the row is collapsed or when the current spell is clicked
		// again; clicking a different spell while expanded only changes the info shown.
		// currentSpell is assigned after this comparison because the comparison needs the old
		// value.
		if (_spellContainer.Expanded == false || _spellContainer.currentSpell == clickedSpell)
		{
			_spellContainer.ExpandAndCloseAllOtherAction.Invoke(_spellContainer);
		}

		_spellContainer.currentSpell = clickedSpell;
	}

	void OnDestroy()
	{
		if (_spellContainer != null)
		{
			_spellContainer.SelectedSpellAction -= _spellInfoCell.SelectSpell;
		}
	}

	/// <summary>
	/// Cells are centered, with equal gaps between them and at both edges. For width 600, cell 100
	/// and max 3, each gap is (600-300)/4 = 75, which gives x = -175, 0 and 175. An index past
	/// max-1 returns zero.
	/// </summary>
	public Vector3 GetCellPositionForIndex(int index, int max)
	{
		if (index <= max - 1)
		{
			return new Vector3(_scrollViewWidth / 2 * -1 
			                   + _cellWidth / 2 + (_cellWidth * index) 
			                   + ((_scrollViewWidth -max * _cellWidth) / (max + 1)* (index + 1)), 0, 0);
		}

		return Vector3.zero;
	}
}
