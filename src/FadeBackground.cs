/*
 * Fades a coloured overlay in over fadeduration, passes a continuation to onFullyFaded, then fades
 * out and runs fadoutFinished. NextAction holds whichever continuation is pending, so OnDestroy
 * can still run it if the object is destroyed mid-fade.
 */
using System;
using UnityEngine;

public class FadeBackground : UIController.UIModule
{
	[SerializeField]
	private UISprite background;

	[SerializeField]
	private UIWidget container;

	[SerializeField]
	private UILabel messageLabel;

	[SerializeField]
	private TweenAlpha tweenMessage;

	private Action NextAction;

	public void FadeInAnimation(float fadeduration = 0.5f, Color color = default(Color), string message = null, Action<Action> onFullyFaded = null, Action fadoutFinished = null)
	{
		// A default colour means none was passed, so black is used.
		background.color = ((color != default(Color)) ? color : Color.black);
		tweenMessage.Sample(1f);
		tweenMessage.tweenFactor = 1f;
		messageLabel.text = message;
		Show(delegate
		{
			NextAction = delegate
			{
				// Swapping NextAction before the fade-out means a destroy during fade-out still
				// runs fadoutFinished.
				NextAction = fadoutFinished;
				if (this != null)
				{
					this.DelayLateUpdate(fadeduration, delegate
					{
						Hide();
						NextAction.SafeInvoke();
						NextAction = null;
					}, delegate(float f)
					{
						container.alpha = 1f - f;
					});
				}
				else
				{
					NextAction.SafeInvoke();
				}
			};
			this.DelayLateUpdate(fadeduration, delegate
			{
				if (onFullyFaded != null)
				{
					// The caller must invoke this continuation to start the fade-out; without
					// onFullyFaded it starts at once.
					onFullyFaded(NextAction);
				}
				else
				{
					NextAction();
				}
			}, delegate(float f)
			{
				container.alpha = f;
			});
		});
	}

	private void OnDestroy()
	{
		NextAction.SafeInvoke();
	}
}
