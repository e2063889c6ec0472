/*
 * Shows one ancient in a grid. SetUpCell draws the upgrade level, the token progress bar, the
 * name, the icon and the frame from a cell object. It also subscribes itself to that object's
 * RefreshAction, so the owner can redraw the cell by invoking the action. InitCell must supply the
 * click callback, which the expand button forwards along with the bound object after playing a
 * scale tween. The subscription moves to the new object whenever another one is bound, and it is
 * dropped in OnDestroy.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

public class AncientCell : MonoBehaviour
{
	private const string FRAME_GOLD = "gold_frame_ancient";
	private const string FRAME_GRAY = "stone_frame_ancient";
	/// <summary>
	/// This is the icon alpha used while the ancient is still at upgrade level 0.
	/// </summary>
	private const float LOCKED_ALPHA_VALUE = 0.3f;

	#region Variables

    [SerializeField] private Color _partialLevelBarColor;
    [SerializeField] private Color _fullLevelBarColor;

    [SerializeField] private UISprite _progressSprite;
    [SerializeField] private UILabel _progressLabel;
    [SerializeField] private UILabel _levelLabel;
    [SerializeField] private UISprite _levelLock;
    [SerializeField] private UI2DSprite _ancientIcon;
    [SerializeField] private UILabel _lblAncientName;
    [SerializeField] private UISprite _frame;
    [SerializeField] public UIWidget widget;
    [SerializeField] public GameObject expandButton;
    [SerializeField] private TweenScale _tweenScale;
    [SerializeField] private UILabelStylesData labelStylesData;

    private Color _whiteColor;
    private Color _yellowColor;

    private Action<AncientListCell.AncientCellObject> _onAncientClick;
    private AncientListCell.AncientCellObject _ancientObject;

	#endregion Variables

	#region Properties

	public AncientListCell.AncientCellObject ancientObject {
		get { return _ancientObject; }
	}

	#endregion Properties

	#region Functions

    [UsedImplicitly]
	private void Awake()
	{
        // Both colours are read once, from named styles in the label style asset.
        _whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
        _yellowColor = labelStylesData.GetColorAndEffectsStyle("Yellow").ColorTint;

        UIEventListener.Get(expandButton).onClick += (go) =>
		{
			TitanAudioManager.GetMainMenuAudio().uiButtonSelect.Play();
			_tweenScale.ResetToBeginning();
			_tweenScale.PlayForward();
			_onAncientClick.SafeInvoke(_ancientObject);
		};
	}

	public void InitCell(Action<AncientListCell.AncientCellObject> ancientCellClicked)
	{
		_onAncientClick = ancientCellClicked;
	}

	public void SetUpCell(AncientListCell.AncientCellObject ancientCellObject)
	{
        // The cell unsubscribes from the previous object first, so a reused cell is not redrawn by
        // an object it no longer shows.
        if (_ancientObject != null)
        {
            _ancientObject.RefreshAction -= SetUpCell;
        }
        _ancientObject = ancientCellObject;

        if (_ancientObject.ancientUnitSelectionData.UpgradeLevel > 0)
        {
            _levelLabel.enabled = true;
            _levelLabel.text = _ancientObject.ancientUnitSelectionData.UpgradeLevel.ToString();
        }
        else
        {
            _levelLabel.enabled = false;
        }

        // The lock icon shows exactly when the level label is hidden, which means at level 0.
        _levelLock.enabled = !_levelLabel.enabled;

        // A level equal to the number of upgrades means the ancient is fully upgraded. There is no
        // next entry to read, so the bar is drawn full with no label.
        if (_ancientObject.ancientUnitSelectionData.UpgradeLevel == _ancientObject.ancientUnitSelectionData.unit.metaData.upgrades.Count)
        {
            _progressSprite.rightAnchor.relative = 1f;
            _progressLabel.enabled = false;

            _progressSprite.color = _fullLevelBarColor;
            _progressSprite.UpdateAnchors();
        }
        else
        {
            _progressLabel.enabled = true;

            // The entry at index UpgradeLevel is the next upgrade, and its AncientTokens value is
            // the target the bar fills towards.
            var upgrades = _ancientObject.ancientUnitSelectionData.unit.metaData.upgrades[_ancientObject.ancientUnitSelectionData.UpgradeLevel];
            int maxTokens = upgrades.AncientTokens;
            int currentTokens = _ancientObject.ancientUnitSelectionData.AncientTokens;
            // The right anchor fraction sets the fill. For example, 3 of 10 tokens gives 0.3, 12
            // of 10 clamps to 1, and a target of 0 draws the bar full.
            _progressSprite.rightAnchor.relative = (maxTokens > 0) ? Mathf.Clamp01((float)currentTokens / maxTokens) : 1f;
            _progressLabel.text = currentTokens + "/" + maxTokens;

            _progressSprite.color = (currentTokens >= maxTokens)
                ? _fullLevelBarColor
                : _partialLevelBarColor;
            _progressSprite.UpdateAnchors();
        }

        // Unsubscribing at the top and subscribing here keeps a single subscription, even when
        // RefreshAction itself calls this method with the same object.
        _ancientObject.RefreshAction += SetUpCell;

        SetDisabledState(_ancientObject.ancientUnitSelectionData.UpgradeLevel == 0);

        _lblAncientName.text = ancientCellObject.ancientUnitSelectionData.unit.unitData.localizedName;
        _ancientIcon.sprite2D = ancientCellObject.AncientTexture;

	    // Clicked marks the selected ancient, which gets the gold frame and a yellow name. Any
	    // other ancient gets the stone frame and a white name.
	    _frame.spriteName = _ancientObject.Clicked ? FRAME_GOLD : FRAME_GRAY;
        _lblAncientName.color = _ancientObject.Clicked ? _yellowColor : _whiteColor;
    }
	
	public void SetDisabledState(bool disabled)
	{
        _ancientIcon.alpha = disabled ? LOCKED_ALPHA_VALUE : 1f;
	}

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (_ancientObject != null)
        {
            _ancientObject.RefreshAction -= SetUpCell;
        }
    }
	#endregion Functions
}
