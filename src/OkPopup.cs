using System;
using UnityEngine;

/// <summary>
/// A message popup: title, message and one button that asks the hide action to close it.
/// </summary>
public class OkPopup : UIController.OtherPopUpManager.Popup
{
    [SerializeField] protected UILabel titleLabel;
    [SerializeField] protected UILabel messageLabel;
    [SerializeField] protected UILabel hideLabel;
    [SerializeField] protected GameObject hideObject;

    public override void Init()
    {
        base.Init();
        UIEventListener.Get(hideObject).onClick = a => HideAction(Hide);
    }

    public void Show(string title, string message, string hideText, Action<Action> hideAction = null, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock)
    {
        Show(hideAction, scaleIn, modalState);
        titleLabel.text = title;
        messageLabel.text = message;
        hideLabel.text = hideText;
    }

    /// <summary>
    /// A null hideAction just hides the popup.
    /// </summary>
    public void Show(Action<Action> hideAction, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock)
    {
        HideAction = hideAction ?? (a => Hide());
        Show(scaleIn, modalState);
    }
}
