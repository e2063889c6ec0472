/*
 * Draws one spell slot and reports clicks on it. SetUpCell shows a SpellCellObject's locked, new
 * and selected state and subscribes to the object's RefreshAction, so later changes redraw the
 * slot. The expand button passes the object back through the callback given to InitCell, so
 * InitCell and SetUpCell must both run before a click.
 */
using System;
using UnityEngine;

public class SpellCell : MonoBehaviour
{
	private const float LOCKED_ALPHA_VALUE = 0.3f;
	private const string FRAME_GOLD = "Orb-Frame_selected";
	private const string FRAME_GRAY = "Orb-Frame";

	[SerializeField] private UI2DSprite _spell_icon = null;
	[SerializeField] private UILabel _lblSpellName = null;
	[SerializeField] private UISprite _frame = null;
	[SerializeField] public UIWidget widget;
	[SerializeField] public GameObject expandButton;
	[SerializeField] private UISprite _tutorialGlow;
	[SerializeField] private TweenScale _tweenScale;
	[SerializeField] private UILabelStylesData labelStylesData;

	private Color _whiteColor;
	private Color _yellowColor;

	private Action<SpellListCell.SpellCellObject> onSpellClick;
	private SpellListCell.SpellCellObject _spellObject;
	private UIWidget _parentWidget;

	/// <summary>
	/// On a click the spell is added to the tutorial's seen list, which keeps the glow off on later
	/// redraws, and the scale tween restarts from its beginning before the object goes up.
	/// </summary>
	void Awake()
	{
		_whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
		_yellowColor = labelStylesData.GetColorAndEffectsStyle("Yellow").ColorTint;
		_parentWidget = GetComponent<UIWidget>();
		UIEventListener.Get(expandButton).onClick += (go) =>
		{
			TitanAudioManager.GetMainMenuAudio().uiButtonSelect.Play();
			GameManager.instance.TutorialManager.newSeenSpellsList.Add(_spellObject.spellData.orbID);
			_tweenScale.ResetToBeginning();
			_tweenScale.PlayForward();
			onSpellClick.SafeInvoke(_spellObject);
		};
	}

	public void InitCell(Action<SpellListCell.SpellCellObject> spellClicked)
	{
		onSpellClick = spellClicked;
	}

	public void SetUpCell(SpellListCell.SpellCellObject spellObject)
	{
		// The previous object is unsubscribed first so a reused cell is not redrawn by a spell it
		// no longer shows; a refresh passes the object back into this same method.
		if (_spellObject != null) { _spellObject.RefreshAction -= SetUpCell; }
		_spellObject = spellObject;
		_spellObject.RefreshAction += SetUpCell;
		// A locked spell drops to 0.3 alpha, shows "?" as its name and loses the button collider,
		// so it cannot be clicked.
		_parentWidget.alpha = spellObject.unlocked ? 1 : LOCKED_ALPHA_VALUE;
		_lblSpellName.text = spellObject.unlocked ? spellObject.spellData.localizedName : "?";
		_tutorialGlow.enabled = spellObject.unlocked && spellObject.isNewInTheList && !GameManager.instance.TutorialManager.newSeenSpellsList.Contains(spellObject.spellData.orbID);
		expandButton.GetComponent<BoxCollider>().enabled = spellObject.unlocked;
		_spell_icon.sprite2D = spellObject.spellTexture;
		_frame.spriteName = _spellObject.Clicked ? FRAME_GOLD : FRAME_GRAY;
		_lblSpellName.color = _spellObject.Clicked ? _yellowColor : _whiteColor;
	}

	void OnDestroy()
	{
		if (_spellObject != null) { _spellObject.RefreshAction -= SetUpCell; }
	}
}
