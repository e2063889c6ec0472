/*
 * Shows the end-of-tournament popup: Init places a loading-background splash in _bgHolder, and
 * Show fills the OK-popup text, plays the tournament-end sound and displays the reward model. The
 * model is loaded through the asset manager into _cupHolder and kept in item, so it is loaded only
 * once per popup instance.
 */
using UnityEngine;

using System;
using static UIController.OtherPopUpManager;
using UnityEngine.UI;

public class TournamentEndPopup : OkPopup
{
	[SerializeField] private UiMeshRenderer _meshRenderer;
	[SerializeField] private GameObject _cupHolder;
	[SerializeField] private GameObject _bgHolder;
	public override void Init()
	{
		base.Init();
		// Init builds the background module once, so later Show calls reuse it.
		UIController.ScreenManager.UIScreen.CreateModule<Splash>(_bgHolder, "LoadingBackground");
	}
	private MysteryBoxItem item;

	public void Show(string title, string message, string closeBtnMessage, TournamentRewardItem rewardItem, Action<Action> hideAction = null, bool scaleIn = false, Popup.ModalState modalState = Popup.ModalState.ModalBlock)
	{
		Show(title,message,closeBtnMessage,hideAction,false);
		TitanAudioManager.GetMainMenuAudio().OnTournamentEnd.Play(0);
		UIMappings.KAssetManager.GetAssets(delegate(UIMappings.KAssetManager manager)
		{
			// A model that is already attached is reused instead of added again under _cupHolder.
			if (item == null)
			{
				manager.GetRewardModelResource(rewardItem, delegate (MysteryBoxItem boxItem)
				{item = NGUITools.AddChild(_cupHolder, boxItem.gameObject).GetComponent<MysteryBoxItem>();});
			}
		},delegate
		{
			// This callback reads item, so it relies on the reward model having been attached by
			// this point.
			item.Show(UIMappings.GetRewardItemWrapper(rewardItem), delegate { _meshRenderer.RefreshRenderers();});
		});
	}
}
