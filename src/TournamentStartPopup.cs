/*
 * Shows the tournament-start popup over a sky splash built in Init, and plays the tournament-start
 * sound when shown.
 */
using System;
using static UIController.OtherPopUpManager;
using UnityEngine;
using UnityEngine.UI;

public class TournamentStartPopup : OkPopup
{
	[SerializeField] private GameObject _cloudsHolder;
	public override void Init()
	{
		base.Init();
		
		UIController.ScreenManager.UIScreen.CreateModule<Splash>(_cloudsHolder, "SkyModule");
	}

	public void Show(string title, string message, string closeBtnMessage, Action<Action> hideAction = null, bool scaleIn = false, Popup.ModalState modalState = Popup.ModalState.ModalBlock)
	{
		base.Show(title,message,closeBtnMessage,hideAction,false);
		TitanAudioManager.GetMainMenuAudio().OnTournamentStart.Play(0);
		// Sets messageLabel again after the base Show has run, so the label ends up showing the
		// message passed here.
		messageLabel.text = message;
	}
}
