/*
 * Popup whose close button calls HideAction with Hide as its argument, so a handler can run its
 * own work and choose when to close. Show resets this handler on every call, and a null handler
 * falls back to a plain Hide.
 */
using System;
using UnityEngine;

public class PopupWithCloseButton : UIController.OtherPopUpManager.Popup
{
    [SerializeField] protected GameObject hideObject;

    public override void Init()
    {
        base.Init();

        HideAction = a => Hide();
        UIEventListener.Get(hideObject).onClick = a => HideAction(Hide);
    }

    public void Show(Action<Action> hideAction = null, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock)
    {
        Show(scaleIn, modalState);
        HideAction = hideAction ?? (a => Hide());
    }

    public void HideWithAction()
    {
        HideAction(Hide);
    }
}
