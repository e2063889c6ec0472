/*
 * Pops a hit count marker. Activate sizes it at 0.3 per hit, capped at 1 and scaled up in the
 * tutorial, starts at 1.2 times that size and eases down to it. It schedules Hide to shrink the
 * marker to zero.
 */
using UnityEngine;

public class UIVillageHitMarkerController : MonoBehaviour
{
	[SerializeField] private UILabel label;
	[SerializeField] private UI2DSprite backgroundSprite;

	public void Init ()
	{
		this.transform.localScale = Vector3.zero;
	}

	public void Activate (int number)
	{
		float tutorialScaleMultiplier = 1f;
		if(Singleton<CoreGameTutorialController>.instance.isTutorial)
		{
			tutorialScaleMultiplier = Singleton<CoreGameTutorialController>.instance.data.rules.dmgMarkerSize;
		}
		// For example 2 hits give 0.6, and 4 or more give 1 before the tutorial multiplier.
		var finalScale = Mathf.Min(number * 0.3f, 1f) * tutorialScaleMultiplier;
		// Cancelling the pending Hide and killing tweens lets a new hit restart the marker
		// cleanly.
		CancelInvoke("Hide");
		Go.killAllTweensWithTarget(this.transform);
		label.text = number.ToString();
		this.transform.localScale = Vector3.one * (1.2f * finalScale);
		Go.to(this.transform, 0.3f, new GoTweenConfig().scale(finalScale).setEaseType(GoEaseType.BackIn));
		Invoke ("Hide", 0.6f * tutorialScaleMultiplier);
	}

	private void Hide ()
	{
		Go.to(this.transform, 0.1f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
	}
}
