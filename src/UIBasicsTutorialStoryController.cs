/*
 * Plays a fixed, timed animation across three panels. In panel 0 a hand drags an orb upward and a
 * unit appears. In panel 1 a unit walks in and starts capturing while a cannon turns. In panel 2
 * the panel shakes and a village health image drops in and is covered by a lower one. The
 * coroutine first records the layout's starting positions and hides every piece, then sequences
 * tweens with waits. The tweens run concurrently with the coroutine, so a wait shorter than a
 * tween lets the next step overlap it. The last step sets isDone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIBasicsTutorialStoryController : UITutorialStoryController
{
	[SerializeField]
	private CanvasGroup[] panels;

	[SerializeField]
	private Image[] panelFades;

	[SerializeField]
	private Image hand;

	[SerializeField]
	private Image orb;

	[SerializeField]
	private Image spawnedUnit;

	[SerializeField]
	private Image walkingUnit;

	[SerializeField]
	private Image capturingUnit;

	[SerializeField]
	private Image cannon;

	[SerializeField]
	private Image villageBackground;

	[SerializeField]
	private Image village100HP;

	[SerializeField]
	private Image village71HP;

	[SerializeField]
	private RectTransform walkJoint;

	private Vector3 handDefaultPositon;

	private Vector3 orbDefaultPosition;

	private Vector3 walkingUnitDefaultPosition;

	private Vector3 villageBackgroundDefaultPosition;

	private Vector3 villageHPDefaultPosition;

	public override void PlayTutorialStory()
	{
		StartCoroutine(CoPlayTutorialStory());
	}

	/// <summary>
	/// Indexes panels 0 to 2 and panelFades 0 to 2, so each array needs at least three elements.
	/// </summary>
	private IEnumerator CoPlayTutorialStory()
	{
		// Starting positions are read once here so every later offset is relative to where the
		// prefab placed each image, not to fixed coordinates.
		this.handDefaultPositon = this.hand.rectTransform.localPosition;
		this.orbDefaultPosition = this.orb.rectTransform.localPosition;
		this.walkingUnitDefaultPosition = this.walkingUnit.rectTransform.localPosition;
		this.villageBackgroundDefaultPosition = this.villageBackground.rectTransform.localPosition;
		// One recorded position serves both health images; only village100HP is moved, and
		// village71HP stays where it was laid out.
		this.villageHPDefaultPosition = this.village100HP.rectTransform.localPosition;
		for (int i = 0; i < this.panels.Length; i++)
		{
			this.panels[i].alpha = 0f;
		}
		for (int j = 0; j < this.panelFades.Length; j++)
		{
			this.SetImageAlpha(this.panelFades[j], 0f);
		}
		this.SetImageAlpha(this.hand, 0f);
		this.SetImageAlpha(this.spawnedUnit, 0f);
		this.SetImageAlpha(this.walkingUnit, 0f);
		this.SetImageAlpha(this.capturingUnit, 0f);
		this.SetImageAlpha(this.village100HP, 0f);
		this.SetImageAlpha(this.village71HP, 0f);
		Go.to(this.panels[0], 0.5f, new GoTweenConfig().floatProp("alpha", 1f, false));
		yield return new WaitForSeconds(1.5f);
		this.SetImageAlpha(this.hand, 1f, 0.1f);
		this.SetRectRotation(this.hand.rectTransform, -20f, 0.5f, GoEaseType.SineOut);
		// Snaps the hand 80 below and 30 right of its rest point, then tweens it up to 30 below,
		// so it visibly rises into place.
		this.SetRectPosition(this.hand.rectTransform, this.handDefaultPositon + new Vector3(30f, -80f, 0f));
		this.SetRectPosition(this.hand.rectTransform, this.handDefaultPositon + new Vector3(30f, -30f, 0f), 0.5f, GoEaseType.ExpoOut);
		this.SetRectScale(this.hand.rectTransform, 1.3f, 0.5f, GoEaseType.ExpoOut);
		yield return new WaitForSeconds(0.5f);
		this.SetRectRotation(this.hand.rectTransform, 0f, 0.4f, GoEaseType.BackInOut);
		this.SetRectPosition(this.hand.rectTransform, this.handDefaultPositon, 0.4f, GoEaseType.BackInOut);
		this.SetRectScale(this.hand.rectTransform, 1f, 0.4f, GoEaseType.BackInOut);
		// 0.28 s is shorter than the 0.4 s return tween, so the orb pulse starts while the hand is
		// still settling.
		yield return new WaitForSeconds(0.28f);
		// Snaps the orb to 1.1 and eases it back to 1, which gives a single pulse as the hand
		// reaches it.
		this.SetRectScale(this.orb.rectTransform, 1.1f);
		this.SetRectScale(this.orb.rectTransform, 1f, 0.3f, GoEaseType.BackIn);
		yield return new WaitForSeconds(0.2f);
		// Orb and hand get the same offset and timing, so the hand appears to carry the orb.
		this.SetRectPosition(this.orb.rectTransform, this.orbDefaultPosition + new Vector3(-5f, 150f, 0f), 0.6f, GoEaseType.SineInOut);
		this.SetRectPosition(this.hand.rectTransform, this.handDefaultPositon + new Vector3(-5f, 150f, 0f), 0.6f, GoEaseType.SineInOut);
		yield return new WaitForSeconds(0.6f);
		this.SetRectRotation(this.hand.rectTransform, -20f, 0.2f, GoEaseType.Linear);
		// The two offsets add to (20, 180) from the hand's rest point: the hand flicks 25 right
		// and 30 up past the orb, which sits at (-5, 150).
		this.SetRectPosition(this.hand.rectTransform, this.handDefaultPositon + new Vector3(-20f, 150f, 0f) + new Vector3(40f, 30f, 0f), 0.2f, GoEaseType.Linear);
		yield return new WaitForSeconds(0.1f);
		this.SetImageAlpha(this.hand, 0f, 0.1f);
		yield return new WaitForSeconds(0.25f);
		this.SetImageAlpha(this.orb, 0f, 0.3f);
		this.SetRectScale(this.orb.rectTransform, 0.5f, 0.3f, GoEaseType.BackIn);
		yield return new WaitForSeconds(0.15f);
		// Starts the unit at half size so the BackOut tween to full size overshoots slightly as it
		// fades in.
		this.SetRectScale(this.spawnedUnit.rectTransform, 0.5f);
		this.SetImageAlpha(this.spawnedUnit, 1f, 0.5f);
		this.SetRectScale(this.spawnedUnit.rectTransform, 1f, 0.3f, GoEaseType.BackOut);
		yield return new WaitForSeconds(1.5f);
		// Dims the finished first panel to 0.7 alpha of its fade image while the second panel
		// fades in over it.
		this.SetImageAlpha(this.panelFades[0], 0.7f, 0.3f);
		Go.to(this.panels[1], 0.5f, new GoTweenConfig().floatProp("alpha", 1f, false));
		yield return new WaitForSeconds(0.5f);
		// Places the unit 100 to the left and walks it back to its recorded position over 1 s at
		// constant speed.
		this.SetRectPosition(this.walkingUnit.rectTransform, this.walkingUnitDefaultPosition + Vector3.left * 100f);
		this.SetRectPosition(this.walkingUnit.rectTransform, this.walkingUnitDefaultPosition, 1f, GoEaseType.Linear);
		this.SetImageAlpha(this.walkingUnit, 1f, 0.2f);
		// Bobs walkJoint 10 units up and back every 0.1 s with no end (-1 iterations) until it is
		// killed after the 1 s walk; nothing here resets its position afterwards.
		Go.to(this.walkJoint, 0.1f, new GoTweenConfig().localPosition(Vector3.up * 10f, false).setIterations(-1, GoLoopType.PingPong).setEaseType(GoEaseType.SineOut));
		yield return new WaitForSeconds(1f);
		Go.killAllTweensWithTarget(this.walkJoint);
		yield return new WaitForSeconds(0.4f);
		// Cross-fades the walking image into the capturing image over the same 0.3 s.
		this.SetImageAlpha(this.walkingUnit, 0f, 0.3f);
		this.SetImageAlpha(this.capturingUnit, 1f, 0.3f);
		yield return new WaitForSeconds(0.5f);
		this.SetRectRotation(this.cannon.rectTransform, -48f, 1.3f, GoEaseType.BackOut);
		yield return new WaitForSeconds(1.8f);
		this.SetImageAlpha(this.panelFades[1], 0.7f, 0.3f);
		Go.to(this.panels[2], 0.5f, new GoTweenConfig().floatProp("alpha", 1f, false));
		yield return new WaitForSeconds(1f);
		// Shakes the whole third panel by up to 10 units on each axis for 0.5 s.
		Go.to(this.panels[2].transform, 0.5f, new GoTweenConfig().shake(Vector3.one * 10f, GoShakeType.Position, 1, true));
		yield return new WaitForSeconds(0.5f);
		// Drops the full health image from 200 above its position into place, shown at full alpha
		// at once.
		this.SetRectPosition(this.village100HP.rectTransform, this.villageHPDefaultPosition + new Vector3(0f, 200f, 0f));
		this.SetRectPosition(this.village100HP.rectTransform, this.villageHPDefaultPosition, 0.3f, GoEaseType.SineOut);
		this.SetImageAlpha(this.village100HP, 1f);
		this.SetImageAlpha(this.panelFades[2], 0.5f, 0.3f);
		this.SetRectPosition(this.villageBackground.rectTransform, this.villageBackgroundDefaultPosition + Vector3.down * 20f, 0.3f, GoEaseType.SineOut);
		yield return new WaitForSeconds(1f);
		// The 71 image fades in over the 100 image, which is then hidden so only the lower value
		// remains.
		this.SetImageAlpha(this.village71HP, 1f, 0.3f);
		yield return new WaitForSeconds(1.5f);
		this.SetImageAlpha(this.village100HP, 0f);
		this.isDone = true;
		yield break;
	}
}
