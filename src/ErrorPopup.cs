using System;
using UnityEngine;

/// <summary>
/// OkPopup with an extra label for an error code.
/// </summary>
public class ErrorPopup : OkPopup
{
    [SerializeField] private UILabel _errorCodeLabel;

    /// <summary>
    /// Shows the message popup
    /// </summary>
    /// <param name="title">The title of the message popup</param>
    /// <param name="message">The message in the popup</param>
    /// <param name="hideText">The text on the hide button</param>
    /// <param name="hideAction">The action performed when the popup is hidden (defaults to Hide())</param>
    /// /// <param name="errorCode">Optional error code to display for debug purposes</param>
    /// <param name="scaleIn">Should the popup scale in? (default false)</param>
    /// <param name="modalState">The modality of this popup, which determines what clicks are allowed while this popup is active. ModalBlock blocks any clicks on any other popups, except the top one</param>
    public void Show(string title, string message, string hideText, Action<Action> hideAction = null, string errorCode = null, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock)
    {
        Show(title, message, hideText, hideAction, scaleIn, modalState);

        // A null errorCode leaves the code label empty.
        _errorCodeLabel.text = errorCode;
    }
}
