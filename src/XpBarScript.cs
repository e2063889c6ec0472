/*
 * Drives two XP sliders, a base bar and an overlay that animates fills. SetXpbarAnimated queues
 * one step per lerpSequences entry, with 0.5 s pauses between them. Each step fills the overlay
 * level by level, calling OnLevelChange at each full bar, and callback runs after all steps. The
 * returned delegate stops whichever Delay is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XpBarScript : MonoBehaviour
{
	private const float BAR_INCREASE_DURIATION = 2f;

	private const float DELAY_BETWEEN_ANIMATIONS = 0.5f;

	[SerializeField]
	private UISlider _progressBarXP;

	[SerializeField]
	private UISlider _progressBarXPOverlay;

	public void SetXpbar(float progress)
	{
		_progressBarXPOverlay.value = 0f;
		_progressBarXP.value = progress;
	}

	/// <summary>
	/// Each entry gives x as the starting fill and y as the target, with whole units past 1 meaning
	/// level-ups: (0.3, 1.5) fills 0.3 to 1 in 1.4 s, raises level, resets, then fills 0 to 0.5 in
	/// 1 s.
	/// </summary>
	public Action<bool> SetXpbarAnimated(int level, List<Vector2> lerpSequences, Action<int, Action> OnLevelChange, Action callback)
	{
		Vector2 lerpSequence = default(Vector2);
		Action<bool> stopper = null;
		float lerpStart = 0f;
		float lerpEnd = 0f;
		Action<Action> animateXpBar = null;
		Color color = _progressBarXP.foregroundWidget.color;
		Color colorXpOverlay = _progressBarXPOverlay.foregroundWidget.color;
		Color startColor = colorXpOverlay;
		animateXpBar = delegate(Action action)
		{
			// Full-bar fill; duration is 2 s per whole bar, and subtracting 1 from y counts off
			// one level.
			if (lerpSequence.y >= 1f)
			{
				lerpStart = lerpEnd % 1f;
				lerpEnd = 1f;
				lerpSequence.y -= 1f;
				TitanAudioManager.GetMainMenuAudio().CountUpXp.Play();
				UISlider xpSlider = _progressBarXP;
				float start = (_progressBarXPOverlay.value = lerpStart);
				xpSlider.value = start;
				stopper = this.Delay(2f * (lerpEnd - lerpStart), delegate
				{
					stopper = null;
					_progressBarXPOverlay.value = lerpEnd;
					TitanAudioManager.GetMainMenuAudio().CountUpXp.Stop(0.5f);
					// The level stops at int.MaxValue instead of overflowing.
					if (level != int.MaxValue)
					{
						level++;
					}
					if (OnLevelChange != null)
					{
						// OnLevelChange receives the new level and a continuation that must be
						// called to reset both bars and keep animating.
						OnLevelChange(level, delegate
						{
							_progressBarXP.value = (_progressBarXPOverlay.value = 0f);
							animateXpBar(action);
						});
					}
					else
					{
						_progressBarXP.value = (_progressBarXPOverlay.value = 0f);
						animateXpBar(action);
					}
				}, delegate(float f)
				{
					_progressBarXPOverlay.value = Mathf.Lerp(lerpStart, lerpEnd, f);
				});
			}
			else if (lerpSequence.y > 0f)
			{
				// Final partial fill up to y; subtracting 1 leaves y non-positive, so the next
				// call falls through to the colour step.
				lerpStart = lerpEnd % 1f;
				lerpEnd = lerpSequence.y;
				lerpSequence.y -= 1f;
				TitanAudioManager.GetMainMenuAudio().CountUpXp.Play();
				UISlider xpSlider2 = _progressBarXP;
				float start2 = (_progressBarXPOverlay.value = lerpStart);
				xpSlider2.value = start2;
				stopper = this.Delay(2f * (lerpEnd - lerpStart), delegate
				{
					stopper = null;
					TitanAudioManager.GetMainMenuAudio().CountUpXp.Stop(0.5f);
					_progressBarXPOverlay.value = lerpEnd;
					animateXpBar(action);
				}, delegate(float f)
				{
					_progressBarXPOverlay.value = Mathf.Lerp(lerpStart, lerpEnd, f);
				});
			}
			else if (startColor != color)
			{
				// After the fills, the overlay colour blends to the base bar colour over 0.5 s,
				// then the base bar takes the overlay's value.
				stopper = this.Delay(0.5f, delegate
				{
					stopper = null;
					_progressBarXP.value = _progressBarXPOverlay.value;
					_progressBarXPOverlay.foregroundWidget.color = color;
					action.SafeInvoke();
				}, delegate(float f)
				{
					_progressBarXPOverlay.foregroundWidget.color = Color.Lerp(startColor, color, f);
				});
			}
			else
			{
				action.SafeInvoke();
			}
		};
		ActionQueue actionQueue = new ActionQueue();
		for (int i = 0; i < lerpSequences.Count; i++)
		{
			int index = i;
			if (index >= 1)
			{
				actionQueue.AddAction(delegate(Action action)
				{
					stopper = this.Delay(0.5f, delegate
					{
						stopper = null;
						action();
					});
				});
			}
			actionQueue.AddAction(delegate(Action action)
			{
				lerpSequence = lerpSequences[index];
				lerpStart = 0f;
				lerpEnd = lerpSequence.x;
				// The first entry starts in the base colour and so skips the blend; later entries
				// start in the overlay colour.
				_progressBarXPOverlay.foregroundWidget.color = ((index <= 0) ? color : colorXpOverlay);
				startColor = _progressBarXPOverlay.foregroundWidget.color;
				animateXpBar(action);
			});
		}
		actionQueue.RunSequentially(callback);
		// Returns null when lerpSequences is empty. The loop runs while stopper is non-null,
		// because the completions shown clear it and may reassign it when they start further
		// steps.
		return (actionQueue.Count != 0) ? delegate(bool b)
		{
			while (stopper != null)
			{
				stopper(b);
			}
		} : ((Action<bool>)null);
	}
}
