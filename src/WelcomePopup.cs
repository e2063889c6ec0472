/*
 * Popup with a close button that shows fixed welcome text in seven labels.
 */
using UnityEngine;

public class WelcomePopup : PopupWithCloseButton
{
    [SerializeField]
    private UILabel _popupTitle;
    [SerializeField]
    private UILabel _topTitleLabel;
    [SerializeField]
    private UILabel _topTextLabel;
    [SerializeField]
    private UILabel _leftTitleLabel;
    [SerializeField]
    private UILabel _leftTextLabel;
    [SerializeField]
    private UILabel _rightTitleLabel;
    [SerializeField]
    private UILabel _rightTextLabel;

    /// <summary>
    /// Every label is filled once here in Init, not on each Show, and each takes its text from
    /// Strings.Get with its own StringID.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _popupTitle.text = Strings.Get(StringID.WELCOME_POPUP_TITLE);
        _topTitleLabel.text = Strings.Get(StringID.WELCOME_POPUP_TOP_TITLE);
        _topTextLabel.text = Strings.Get(StringID.WELCOME_POPUP_TOP_TEXT);
        _leftTitleLabel.text = Strings.Get(StringID.WELCOME_POPUP_LEFT_TITLE);
        _leftTextLabel.text = Strings.Get(StringID.WELCOME_POPUP_LEFT_TEXT);
        _rightTitleLabel.text = Strings.Get(StringID.WELCOME_POPUP_RIGHT_TITLE);
        _rightTextLabel.text = Strings.Get(StringID.WELCOME_POPUP_RIGHT_TEXT);
    }
}
