/*
 * Shows the details of the selected unit in an expandable panel under a unit row, and animates the
 * panel's height inside the scroll view. SetCell binds to a container, moves the ExpandAction
 * subscription from the previous container, and sizes the panel instantly. SelectUnit fills the
 * name, the description and three stats. AnimateResize runs when the container raises
 * ExpandAction. Init passes the scroll view to the height animator that the other methods use.
 */
using UnityEngine;
using System;
using Seltalio.Common.UI;

public class UnitInfoCell : MonoBehaviour {

	[SerializeField]
	private UnitCell _unitCellPrefab;
	[SerializeField]
	private UILabel _labelNameText;
	[SerializeField]
	private UILabel _labelInfoText;
	[SerializeField]
	private UILabel _manaCostText;
	[SerializeField]
	private UILabel _amountOfMana;
	[SerializeField]
	private UILabel _healthText;
	[SerializeField]
	private UILabel _amountOfHealth;
	[SerializeField]
	private UILabel _siegeDamageText;
	[SerializeField]
	private UILabel _amountOfSiegeDamange;
	[SerializeField]
	private ScrollViewAnimateHeight _scrollViewAnimateHeight;

	private UnitsSelectContainer.UnitsListAdapter.UnitCellContainerObject _container;

	public void Init(ScrollView scrollView)
	{
		this._scrollViewAnimateHeight.Initialize(scrollView);
	}

	public bool SetCell(UnitsSelectContainer.UnitsListAdapter.UnitCellContainerObject container)
	{
		if (this._container != null)
		{
			this._container.ExpandAction -= AnimateResize;
		}

		this._container = container;
		this._container.ExpandAction += AnimateResize;

		// The instant resize sets a recycled cell to its container's height without animation. Its
		// bool result is returned to the caller unchanged.
		return this._scrollViewAnimateHeight.ResizeInstantly(this._container);
	}

	private void OnDestroy()
	{
		if (this._container != null)
		{
			this._container.ExpandAction -= AnimateResize;
		}
	}

	public void SelectUnit(UnitListCell.UnitCellObject unitCellObject)
	{
		this._labelInfoText.text = unitCellObject.unitData.localizedDescription;
		this._labelNameText.text = unitCellObject.unitData.localizedName;

		this._healthText.text = Strings.Get(StringID.UNIT_DESCRIPTION_CELL_HEALTH);
		// Stats are read at level 0. Health is truncated to an int, while siege damage is printed
		// as returned.
		this._amountOfHealth.text = ((int)unitCellObject.unitData.GetStatValueBasedOnLevel(0, DestructibleStatType.Health)).ToString ();

		this._manaCostText.text = Strings.Get(StringID.UNIT_DESCRIPTION_CELL_MANA_COST);
		this._amountOfMana.text = unitCellObject.unitData.orbCost.ToString ();

		this._siegeDamageText.text = Strings.Get(StringID.UNIT_DESCRIPTION_CELL_SIEGE_DAMAGE);
		this._amountOfSiegeDamange.text = unitCellObject.unitData.GetStatValueBasedOnLevel(0, DestructibleStatType.VillageDamage).ToString ();
	}

	private void AnimateResize(ScrollViewAnimateHeight.IScrollAnimateable animateable, Action callback)
	{
		// A null animateable is ignored, so no sound plays and no resize happens.
		if (animateable != null)
		{
			TitanAudioManager.GetMainMenuAudio().uiSelectUnitOrSpell.Play();
			this._scrollViewAnimateHeight.AnimateResize(animateable, callback);
		}
	}
}
