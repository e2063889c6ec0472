/*
 * Tutorial popup for the profile: it loads the upgrade icons, tweens the model toward a given icon
 * and closes when the scale tween ends. In parallel, a timer fades out the backdrop sprite. Icon
 * loading is asynchronous and does not hold up the animation.
 */
using System;
using System.Collections.Generic;
using static UIController.OtherPopUpManager;
using UnityEngine;


public class TutorialProfilePopup : OkPopup
{
	/// <summary>
	/// The backdrop fade starts this many seconds after Show is called.
	/// </summary>
	private const float DELAY_BEFORE_FADE_UI = 2.5f;
	/// <summary>
	/// With a 0.5 s fade after the 2.5 s wait, the backdrop is gone 3 s after Show.
	/// </summary>
	private const float UI_FADE_DURATION = 0.5f;
	[SerializeField]
	private UISprite _backBackground;
	[SerializeField]
	private ParticleSystem _chargeEffect;

	[SerializeField]
	private TweenScale _modelTweenScale;

	[SerializeField] 
	private TweenTransform _tweenTransform;
	[SerializeField]
	private List<UI2DSprite> _ui2DSprites;

	public void Show(string title, string message, string closeBtnMessage, 
		GameObject iconGameObject, Action<Action> hideAction = null, bool scaleIn = false,
		Popup.ModalState modalState = Popup.ModalState.ModalBlock)
	{
		Show(title, message, closeBtnMessage, hideAction, false);
		_tweenTransform.to = iconGameObject.transform;
		SetUpgradeIcons();
		EventDelegate evdel = null;
		// This handler removes itself after running, so calling Show again does not add a second
		// close.
		evdel = new EventDelegate(() =>
		{
			_modelTweenScale.RemoveOnFinished(evdel);
			HideWithAction();
		});
		_modelTweenScale.AddOnFinished(evdel);
		
		// Two nested delays: the first waits, then the second runs the fade and finally disables
		// the sprite.
		this.Delay(DELAY_BEFORE_FADE_UI, () =>
		{
			this.Delay(UI_FADE_DURATION, () =>
			{
				_backBackground.enabled = false;
			}, a => _backBackground.alpha = 1 - a);
		});
		
		
		TitanAudioManager.GetMainMenuAudio().OnTornadoChargeUnlock.Play(0);
		_chargeEffect.Play();
		_modelTweenScale.PlayForward();
		_tweenTransform.PlayForward();
	}
	
	/// <summary>
	/// Fills each sprite slot with the icon for the matching entry of
	/// LocalPlayer.UpgradeablesTypes, using the enum value cast to int as the sprite index.
	/// </summary>
	private void SetUpgradeIcons()
	{
		// The loop stops at the shorter of the two lists; for example, 4 sprites and 3 types fill
		// only the first 3 sprites.
		UIMappings.KAssetManager.GetAssets(manager => { manager.GetUpgradeIconsAsync(icons => { for (int i = 0; i < _ui2DSprites.Count && i< LocalPlayer.UpgradeablesTypes.Length; i++) _ui2DSprites[i].sprite2D = icons.GetSprite((int)LocalPlayer.UpgradeablesTypes[i]); }); }, null);
	}
}
