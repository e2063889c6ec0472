/*
 * Tutorial popup with a second button whose callback is supplied to Show. The click handler is
 * wired once in Init and reads the current RateAppAction on each click.
 */
using UnityEngine;

using System;
using static UIController.OtherPopUpManager;

public class TutorialLikeFacebookPagePopup : OkPopup
{
	[SerializeField] private UILabel rateLabel;
	[SerializeField] private GameObject rateAppBtn;
	[SerializeField] private GameObject bgHolder;

	private Action<Action> RateAppAction;

	public override void Init()
	{
		base.Init();
		UIController.ScreenManager.UIScreen.CreateModule<Splash>(bgHolder, "LoadingBackground");
		// Hide is passed in so the supplied callback decides when the popup closes.
		UIEventListener.Get(rateAppBtn).onClick = delegate(GameObject a) { RateAppAction.SafeInvoke(Hide); };
	}

	public void Show(string title, string message, string rateApptext, string closeBtnMessage, Action<Action> hideAction = null, Action<Action> rateAppAction = null, bool scaleIn = false, Popup.ModalState modalState = Popup.ModalState.ModalBlock)
	{
		Show(title, message, closeBtnMessage, hideAction, false);
		rateLabel.text = rateApptext;
		// With no callback given, the button falls back to hiding the popup.
		RateAppAction = rateAppAction ?? delegate { Hide(); };
	}
}
