/*
 * Tutorial popup for a titan unlock, with one extra button whose text and callback come from Show.
 * The button's click handler is set once in Init and calls whichever callback the latest Show
 * stored.
 */
using System;
using static UIController.OtherPopUpManager;
using UnityEngine;

public class TutorialTitanUnlockPopup : OkPopup
{
	[SerializeField] private UILabel rateLabel;
	[SerializeField] private GameObject rateAppBtn;

	public override void Init()
	{
		base.Init();
		// RateAppAction is read on each click, so it must be set by Show before the button is
		// pressed to run anything other than its initial null value.
		UIEventListener.Get(rateAppBtn).onClick = delegate(GameObject a) { RateAppAction.SafeInvoke(Hide); };
	}

	private Action<Action> RateAppAction;

	public void Show(string title, string message, string buttonText, string closeBtnMessage,
		Action<Action> hideAction = null, Action<Action> openScreenAction = null, bool scaleIn = false,
		Popup.ModalState modalState = Popup.ModalState.ModalBlock)
	{
		Show(title, message, closeBtnMessage, hideAction, false);
		rateLabel.text = buttonText;
		// The openScreenAction callback is stored in this field; without one, the button hides the
		// popup.
		RateAppAction = openScreenAction ?? delegate { Hide(); };
	}
}
