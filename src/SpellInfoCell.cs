/*
 * Shows the cost, name and description of the selected spell under a spell row. It animates its
 * own height through ScrollViewAnimateHeight whenever the row's container raises ExpandAction.
 */
using System;
using UnityEngine;

public class SpellInfoCell : MonoBehaviour
{
	[SerializeField] private UILabel _labelName = null;
	[SerializeField] private UILabel _labelInfoText = null;
	[SerializeField] private UILabel _amountOfMana = null;
	[SerializeField] private UILabel _amountOfManaTitle = null;
	[SerializeField] private ScrollViewAnimateHeight _scrollViewAnimateHeight = null;

	private SpellsSelectContainer.SpellsListAdapter.SpellCellContainerObject _container;

	public void Init(ScrollView scrollView)
	{
		_scrollViewAnimateHeight.Initialize(scrollView);
	}

	/// <summary>
	/// Moves the ExpandAction subscription to the new container so a reused cell reacts to one
	/// container only, then returns the result of resizing to that container at once.
	/// </summary>
	public bool SetCell(SpellsSelectContainer.SpellsListAdapter.SpellCellContainerObject container)
	{
		_amountOfManaTitle.text = Strings.Get(StringID.SPELLS_INFO_AMOUNT_TITLE);
		if (_container != null) { _container.ExpandAction -= AnimateResize; }
		_container = container;
		_container.ExpandAction += AnimateResize;
		return _scrollViewAnimateHeight.ResizeInstantly(_container);
	}

	void OnDestroy()
	{
		if (_container != null) { _container.ExpandAction -= AnimateResize; }
	}

	public void SelectSpell(SpellListCell.SpellCellObject spellObject)
	{
		// Empty-string concatenation turns the integer cost into the label text.
		_amountOfMana.text = string.Empty + spellObject.spellData.orbCost;
		_labelInfoText.text = spellObject.spellData.localizedDescription;
		_labelName.text = spellObject.spellData.localizedName;
	}

	private void AnimateResize(ScrollViewAnimateHeight.IScrollAnimateable c, Action calllback)
	{
		// A null target does nothing: no sound plays and no resize starts. The callback is passed
		// on to the resize.
		if (c != null)
		{
			TitanAudioManager.GetMainMenuAudio().uiSelectUnitOrSpell.Play();
			_scrollViewAnimateHeight.AnimateResize(c, calllback);
		}
	}
}
