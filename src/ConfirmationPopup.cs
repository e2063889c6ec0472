using System;
using UnityEngine;

/// <summary>
/// Popup with a second "yes" button on top of OkPopup's single button.
/// </summary>
public class ConfirmationPopup : OkPopup
{
    [SerializeField] private UILabel yesLabel;
    [SerializeField] private GameObject yesObject;

    private Action<Action> YesAction;

    public override void Init()
    {
        base.Init();
        // The yes handler receives Hide and decides itself whether to close the popup.
        UIEventListener.Get(yesObject).onClick = a => YesAction.SafeInvoke(Hide);
    }

    /// <summary>
    /// Shows a popup with a yes/no option
    /// </summary>
    /// <param name="yes">The label for the "yes" button</param>
    /// <param name="no">The label for the "no" button</param>
    /// <param name="yesAction">The action triggered if the player selects "yes"</param>
    /// <param name="noAction">The action triggered if the player selects "no" (defaults to closing the popup)</param>
    public void Show(string title, string message, string yes, string no, Action<Action> yesAction, Action<Action> noAction = null)
    {
        // The base "ok" button becomes the "no" button, carrying the no label and noAction.
        Show(title, message, no, noAction);
        yesLabel.text = yes;
        YesAction = yesAction;
    }
}
