/*
 * Tutorial popup with an extra login button next to the usual OK button. Init wires the button
 * once, and each Show replaces the stored login callback.
 */
using UnityEngine;

using System;
using static UIController.OtherPopUpManager;

public class TutorialFBLoginPopup : OkPopup
{
	[SerializeField] protected UILabel loginLabel;
	[SerializeField] protected GameObject loginObject;
	[SerializeField] protected GameObject bgHolder;

	private Action<Action> LoginAction;

	public override void Init()
	{
		base.Init();
		UIController.ScreenManager.UIScreen.CreateModule<Splash>(bgHolder, "LoadingBackground");
		// The handler reads LoginAction when it is clicked, so it uses the callback from the most
		// recent Show and passes Hide so that callback can close the popup.
		UIEventListener.Get(loginObject).onClick = delegate(GameObject a) { LoginAction.SafeInvoke(Hide); };
	}

	public void Show(string title, string message, string loginText, string closeBtnMessage, Action<Action> hideAction = null, Action<Action> loginAction = null, bool scaleIn = false, Popup.ModalState modalState = Popup.ModalState.ModalBlock)
	{
		Show(title, message, closeBtnMessage, hideAction, false);
		loginLabel.text = loginText;
		// With no login callback, clicking the button just hides the popup.
		LoginAction = loginAction ?? delegate { Hide(); };
	}
}
