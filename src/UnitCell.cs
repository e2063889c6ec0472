/*
 * Draws one unit orb in a unit row and reports clicks on it. SetUpCell paints the cell from a
 * UnitCellObject and subscribes to that object's RefreshAction, so invoking it redraws whichever
 * cell shows the object. The subscription moves when the cell gets a new object and is removed in
 * OnDestroy. Awake reads the two label colours and wires the expand button. A click on that button
 * marks the unit as seen by the tutorial, plays a scale pulse and passes the object to the
 * callback given in InitCell.
 */
using UnityEngine;
using System;
using Seltalio.Common.UI;
using Seltalio.Commons;

public class UnitCell : MonoBehaviour {

	
	[SerializeField]
	private UILabel _lblUnitName;
	[SerializeField]
	private UISprite _frame;
	[SerializeField]
	private UI2DSprite _unitTexture;
	[SerializeField]
	public GameObject expandButton;
	[SerializeField]
	public UIWidget widget;
	[SerializeField]
	private UISprite _tutorialGlow;
	[SerializeField] 
	private TweenScale _tweenScale;

	
	/// <summary>
	/// Alpha applied to the whole cell widget while the unit is locked.
	/// </summary>
	private const float LOCKED_ALPHA_VALUE = 0.3f;
	private const string FRAME_SPRITE = "Orb-Frame";
	private const string FRAME_SELECTED_SPRITE = "Orb-Frame_selected";
	
	private Action<UnitListCell.UnitCellObject> _onUnitClicked;

	private UnitListCell.UnitCellObject _unitCellObject;
	private UIWidget _parentWidget;
	
	[SerializeField]
	private UILabelStylesData labelStylesData;
	
	private Color _whiteColor;
	private Color _yellowColor;
	
	private void Awake()
	{
		_whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
		_yellowColor = labelStylesData.GetColorAndEffectsStyle("Yellow").ColorTint;
		
		_parentWidget = GetComponent<UIWidget>();
		UIEventListener.Get (expandButton).onClick += delegate(GameObject go) { 
			TitanAudioManager.GetMainMenuAudio().uiButtonSelect.Play();
			// Recording the orb id as seen turns off the tutorial glow the next time SetUpCell
			// runs for this unit.
			GameManager.instance.TutorialManager.newSeenUnitsList.Add(_unitCellObject.unitData.orbID);
			_tweenScale.ResetToBeginning();
			_tweenScale.PlayForward();
			_onUnitClicked.SafeInvoke(_unitCellObject);
		};
	}


	public void InitCell(Action<UnitListCell.UnitCellObject> unitClicked)
	{
		_onUnitClicked = unitClicked;
	}
	
	public void SetUpCell(UnitListCell.UnitCellObject unitCellObject)
	{
		// The old object is unsubscribed first so that a recycled cell is never redrawn by two
		// objects.
		if (_unitCellObject != null)
		{
			_unitCellObject.RefreshAction -= SetUpCell;
		}
		_unitCellObject = unitCellObject;
		_unitCellObject.RefreshAction += SetUpCell;
		_parentWidget.alpha = unitCellObject.unlocked ? 1 : LOCKED_ALPHA_VALUE;
		_lblUnitName.text = unitCellObject.unlocked ? unitCellObject.unitData.localizedName : "?";
		// The glow shows only for an unlocked unit flagged as new whose orb id is not yet in the
		// tutorial's seen list.
		_tutorialGlow.enabled = unitCellObject.unlocked && unitCellObject.isNewInTheList && !GameManager.instance.TutorialManager.newSeenUnitsList.Contains(unitCellObject.unitData.orbID);
		// Locked units get no active collider, so they can't be clicked, and they show "?" at
		// reduced alpha.
		expandButton.GetComponent<BoxCollider>().enabled = unitCellObject.unlocked;
		_unitTexture.sprite2D = unitCellObject.unitTexture;
		_frame.spriteName = _unitCellObject.Clicked ? FRAME_SELECTED_SPRITE : FRAME_SPRITE; 
		_lblUnitName.color = _unitCellObject.Clicked ? _yellowColor : _whiteColor;
	}
	
	private void OnDestroy()
	{
		if (_unitCellObject != null)
		{
			_unitCellObject.RefreshAction -= SetUpCell;
		}
	}
}
