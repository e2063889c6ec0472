/*
 * Plays the power-charge unlock animation: the popup body and the target icon are hidden, the
 * model tweens toward the icon, and then the icon reappears and the popup closes. Each tween's
 * finish handler unregisters itself after it runs.
 */
using UnityEngine;

using System;
using static UIController.OtherPopUpManager;
using UnityEngine.UI;

public class TutorialPowerChargesPopup : OkPopup
{
	[SerializeField]
	private UISprite _backBackground;

	[SerializeField]
	private GameObject _popupContainer;

	[SerializeField]
	private ParticleSystem _chargeEffect;

	[SerializeField]
	private TweenScale _modelTweenScale;

	[SerializeField] 
	private TweenTransform _tweenTransform;

	[SerializeField]
	private GameObject _chargeModel;


	public void Show(string title, string message, string closeBtnMessage,
		GameObject iconGameObject, Action<Action> hideAction = null, bool scaleIn = false,
		Popup.ModalState modalState = Popup.ModalState.ModalBlock)
	{
		Show(title, message, closeBtnMessage, hideAction, false);
		// The icon stays hidden until the scale tween finishes.
		_popupContainer.SetActive(false);
		iconGameObject.SetActive(false);
		_tweenTransform.to = iconGameObject.transform;
		// Assigning evdel after declaring it null lets the lambda refer to its own delegate and
		// unregister it.
		EventDelegate evdel = null;
		evdel = new EventDelegate(() =>
		{
			_modelTweenScale.RemoveOnFinished(evdel);
			iconGameObject.SetActive(true);
			_chargeModel.SetActive(false);
			// Closing happens only from this handler, so the popup stays open until the scale
			// tween completes.
			HideWithAction();
		});
		_modelTweenScale.AddOnFinished(evdel);
		EventDelegate evdel2 = null;
		// A separate one-shot handler on the transform tween hides the backdrop sprite.
		evdel2 = new EventDelegate(() => { _tweenTransform.RemoveOnFinished(evdel2);
			_backBackground.enabled = false;
		});
		_tweenTransform.AddOnFinished(evdel2);
		
		TitanAudioManager.GetMainMenuAudio().OnTornadoChargeUnlock.Play(0);
		_chargeEffect.Play();
		_modelTweenScale.PlayForward();
		_tweenTransform.PlayForward();
	}
}
