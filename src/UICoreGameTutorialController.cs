/*
 * Shows the tutorial's focus highlights over the game screen. SetFocus converts the story text's
 * markup and maps a focus type to one response: a shaped overlay at a computed canvas position,
 * the full overlay plus a focus element that carries the text, or the helper hand animation. World
 * positions of cannons, units and titans are projected through the in-game camera onto the game
 * canvas. RemoveFocus undoes all of these at once, using the overlay list gathered in Awake and
 * the focus element remembered by SetFocusElement. While the player-base-and-cannon overlay is
 * active, Update hides the arrow over each lane that is captured or about to be.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICoreGameTutorialController : Singleton<UICoreGameTutorialController>
{
	[SerializeField]
	private UIFocusOverlayController fullOverlay;

	[SerializeField]
	private UIFocusOverlayController circleBottomOverlay;

	[SerializeField]
	private UIFocusOverlayController circleTopOverlay;

	[SerializeField]
	private UIFocusOverlayController squareOverlay;

	[SerializeField]
	private UIFocusOverlayController enemyBaseOverlay;

	[SerializeField]
	private UIFocusOverlayController enemyHalfOverlay;

	[SerializeField]
	private UIFocusOverlayController playerBaseAndCannonOverlay;

	[SerializeField]
	private UIFocusOverlayController enemyBaseAndCannonsOverlay;

	[SerializeField]
	private UIFocusOverlayController cannonsOverlay;

	[SerializeField]
	private UITutorialFocusElementController focusManaBar;

	[SerializeField]
	private UITutorialFocusElementController focusManaBundle;

	[SerializeField]
	private UITutorialFocusElementController focusTitanPower;

	[SerializeField]
	private UITutorialFocusElementController focusManaBundleCharges;

	[SerializeField]
	private UITutorialFocusElementController focusTitanPowerCharges;

	[SerializeField]
	private RectTransform[] cannonArrows;

	public UIHelperHandController helperHandController;

	private CanvasGroup canvasGroup;

	private Color imgBackgroundColor;

	private UITutorialFocusElementController currentFocusElement;

	private UIFocusOverlayController[] allOverlays;

	public void OnGameInit()
	{
		if (!Singleton<CoreGameTutorialController>.instance.isTutorial)
		{
			return;
		}
	}

	/// <summary>
	/// Includes inactive children, so focus elements that are currently hidden are also cleaned up.
	/// </summary>
	public void OnGameEnd()
	{
		UITutorialFocusElementController[] componentsInChildren = base.GetComponentsInChildren<UITutorialFocusElementController>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].CleanUp();
		}
	}

	public void AnimateIn()
	{
		if (!Singleton<CoreGameTutorialController>.instance.isTutorial)
		{
			return;
		}
	}

	/// <summary>
	/// vertOffset and tapToContinue pass straight to the chosen overlay or element.
	/// handToLocalField is used only by the two drag cases. Focus types with no case below show
	/// nothing.
	/// </summary>
	public void SetFocus(TutorialStoryData.TutorialStoryFocusType focusType, string text, bool tapToContinue, float vertOffset, bool handToLocalField)
	{
		if (text != null)
		{
			// Turns <b> and </b> into a colour tag pair and <n> into a line break, so story text
			// can use short markup.
			text = text.Replace("<b>", "<color=#F1CF00>").Replace("</b>", "</color>").Replace("<n>", "\n");
		}
		switch (focusType)
		{
		case TutorialStoryData.TutorialStoryFocusType.UnitOrb:
			// Orb slot 1 is the unit orb; SetCircleOverlay chooses the top or bottom circle from
			// the orb's height.
			this.SetCircleOverlay(text, tapToContinue, vertOffset, Singleton<UIOrbPanelController>.instance.GetUIOrbPosition(1));
			break;
		case TutorialStoryData.TutorialStoryFocusType.SpellOrb:
			// The spell orb always uses the top circle overlay, without the height check.
			this.circleTopOverlay.Show(text, tapToContinue, vertOffset, new Vector3?(Singleton<UIOrbPanelController>.instance.GetUIOrbPosition(2)));
			break;
		case TutorialStoryData.TutorialStoryFocusType.ManaBar:
			// The full overlay is shown without text; the text goes to the focus element, which
			// RemoveFocus later clears.
			this.fullOverlay.Show(string.Empty, tapToContinue, vertOffset, null);
			this.SetFocusElement(this.focusManaBar, text, tapToContinue, null);
			break;
		case TutorialStoryData.TutorialStoryFocusType.HealthBar:
			// Offsets the half-screen overlay from the health bar's position by (-1.5, -4).
			this.enemyHalfOverlay.Show(text, tapToContinue, vertOffset, new Vector3?(Singleton<UIPizzaHPController>.instance.GetComponent<RectTransform>().position + new Vector3(-1.5f, -4f, 0f)));
			break;
		case TutorialStoryData.TutorialStoryFocusType.CapturingUnit:
			this.SetCircleOverlay(text, tapToContinue, vertOffset, this.GetCapturedTowerUIPosition());
			break;
		case TutorialStoryData.TutorialStoryFocusType.EnemyBase:
			this.enemyBaseOverlay.Show(text, tapToContinue, vertOffset, null);
			break;
		case TutorialStoryData.TutorialStoryFocusType.DragUnit:
			// The hand animates from orb slot 1 toward the lane holding the most enemy units.
			this.helperHandController.StartAnimation(1, CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Enemy, 1), handToLocalField);
			break;
		case TutorialStoryData.TutorialStoryFocusType.DragSpell:
			this.helperHandController.StartAnimation(2, CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Enemy, 1), handToLocalField);
			break;
		case TutorialStoryData.TutorialStoryFocusType.CannonsAndPlayerBase:
		{
			// Loops only as far as the shorter of the arrow and cannon arrays.
			for (int i = 0; i < this.cannonArrows.Length && i < Singleton<CannonManager>.instance.cannons.Length; i++)
			{
				// Places each arrow on its cannon's canvas position, shifts it by (30, -30), then
				// starts an endless ping-pong. The true flag makes the (10, -10) move relative to
				// that start, so the arrow bobs diagonally until RemoveFocus kills its tweens.
				this.cannonArrows[i].position = this.WorldPositonToRect(Singleton<CannonManager>.instance.cannons[i].transform.position);
				RectTransform rectTransform = this.cannonArrows[i];
				rectTransform.localPosition += new Vector3(30f, -30f, 0f);
				Go.to(this.cannonArrows[i], 0.6f, new GoTweenConfig().localPosition(new Vector3(10f, -10f, 0f), true).setIterations(-1, GoLoopType.PingPong).setEaseType(GoEaseType.SineOut));
			}
			this.playerBaseAndCannonOverlay.Show(text, tapToContinue, vertOffset, null);
			break;
		}
		case TutorialStoryData.TutorialStoryFocusType.CannonsAndEnemyBase:
			this.enemyBaseAndCannonsOverlay.Show(text, tapToContinue, vertOffset, null);
			break;
		case TutorialStoryData.TutorialStoryFocusType.Cannons:
			this.cannonsOverlay.Show(text, tapToContinue, vertOffset, null);
			break;
		case TutorialStoryData.TutorialStoryFocusType.ManaBundle:
			this.fullOverlay.Show(string.Empty, tapToContinue, vertOffset, null);
			this.SetFocusElement(this.focusManaBundle, text, tapToContinue, null);
			break;
		case TutorialStoryData.TutorialStoryFocusType.TitanPower:
			this.fullOverlay.Show(string.Empty, tapToContinue, vertOffset, null);
			this.SetFocusElement(this.focusTitanPower, text, tapToContinue, null);
			break;
		case TutorialStoryData.TutorialStoryFocusType.ManaBundleCharges:
			this.fullOverlay.Show(string.Empty, tapToContinue, vertOffset, null);
			// The two charge elements get mirrored arrow positions, -185 and 185 on x.
			this.SetFocusElement(this.focusManaBundleCharges, text, tapToContinue, new Vector3?(new Vector3(-185f, -110f, 0f)));
			break;
		case TutorialStoryData.TutorialStoryFocusType.TitanPowerCharges:
			this.fullOverlay.Show(string.Empty, tapToContinue, vertOffset, null);
			this.SetFocusElement(this.focusTitanPowerCharges, text, tapToContinue, new Vector3?(new Vector3(185f, -110f, 0f)));
			break;
		case TutorialStoryData.TutorialStoryFocusType.BattelingUnits:
			this.SetCircleOverlay(text, tapToContinue, vertOffset, this.GetBattlingUnits());
			break;
		case TutorialStoryData.TutorialStoryFocusType.Nothing:
			this.fullOverlay.Show(text, tapToContinue, vertOffset, null);
			break;
		case TutorialStoryData.TutorialStoryFocusType.UnitSlots:
			// Centres the square overlay between orb slots 0 and 1. For example, slots at (-2, -4)
			// and (0, -4) give (-1, -4).
			this.squareOverlay.Show(text, tapToContinue, vertOffset, new Vector3?((Singleton<UIOrbPanelController>.instance.GetUIOrbPosition(0) + Singleton<UIOrbPanelController>.instance.GetUIOrbPosition(1)) / 2f));
			break;
		case TutorialStoryData.TutorialStoryFocusType.SpellSlots:
			this.squareOverlay.Show(text, tapToContinue, vertOffset, new Vector3?((Singleton<UIOrbPanelController>.instance.GetUIOrbPosition(2) + Singleton<UIOrbPanelController>.instance.GetUIOrbPosition(3)) / 2f));
			break;
		case TutorialStoryData.TutorialStoryFocusType.LocalTitan:
			// The two titans sit at fixed world points mirrored on x, at -12 and 12.
			this.SetCircleOverlay(text, tapToContinue, vertOffset, this.WorldPositonToRect(new Vector3(-12f, 4f, 28.2f)));
			break;
		case TutorialStoryData.TutorialStoryFocusType.RemoteTitan:
			this.SetCircleOverlay(text, tapToContinue, vertOffset, this.WorldPositonToRect(new Vector3(12f, 4f, 28.2f)));
			break;
		case TutorialStoryData.TutorialStoryFocusType.EnemyDamageMarker:
			// Takes the first live damage marker's position and offsets it by (-12, -2); if none
			// is live this starts from zero.
			this.enemyHalfOverlay.Show(text, tapToContinue, vertOffset, new Vector3?(this.GetDamageMarkerPosition() + new Vector3(-12f, -2f, 0f)));
			break;
		}
	}

	/// <summary>
	/// A target above y = 0 gets the bottom circle overlay, and anything at or below it gets the
	/// top one. The helpers below return Vector3.zero when they find nothing, so that case always
	/// uses the top overlay.
	/// </summary>
	private void SetCircleOverlay(string text, bool tapToContinue, float vertOffset, Vector3 position)
	{
		if (position.y > 0f)
		{
			this.circleBottomOverlay.Show(text, tapToContinue, vertOffset, new Vector3?(position));
		}
		else
		{
			this.circleTopOverlay.Show(text, tapToContinue, vertOffset, new Vector3?(position));
		}
	}

	/// <summary>
	/// Hides every overlay gathered in Awake, not only the one last shown, so Awake must have run
	/// before this is called.
	/// </summary>
	public void RemoveFocus()
	{
		for (int i = 0; i < this.allOverlays.Length; i++)
		{
			this.allOverlays[i].Hide();
		}
		this.helperHandController.StopAnimation();
		if (this.currentFocusElement != null)
		{
			this.currentFocusElement.RemoveFocus();
			this.currentFocusElement = null;
		}
		// Kills the endless arrow tweens started by the CannonsAndPlayerBase case.
		for (int j = 0; j < this.cannonArrows.Length && j < Singleton<CannonManager>.instance.cannons.Length; j++)
		{
			Go.killAllTweensWithTarget(this.cannonArrows[j]);
		}
	}

	private void Awake()
	{
		this.allOverlays = base.GetComponentsInChildren<UIFocusOverlayController>(true);
	}

	private void Update()
	{
		// Runs only during a live tutorial session while the player-base overlay is showing. It
		// treats arrow index i as lane i and hides that arrow's image once the lane is captured or
		// about to be.
		if (Singleton<GameSceneController>.instance.isInSession && !Singleton<GameSceneController>.instance.isGameEnded && Singleton<CoreGameTutorialController>.instance.isTutorial && this.playerBaseAndCannonOverlay.isActive)
		{
			for (int i = 0; i < this.cannonArrows.Length && i < Singleton<CannonManager>.instance.cannons.Length; i++)
			{
				this.cannonArrows[i].GetComponent<Image>().enabled = !Singleton<CoreGameTutorialController>.instance.IsLaneCapturedOrAboutTo(i);
			}
		}
	}

	/// <summary>
	/// Stores the element so RemoveFocus can clear it; only one is remembered, and a previous one
	/// is not cleared here.
	/// </summary>
	private void SetFocusElement(UITutorialFocusElementController focusElement, string text, bool tapToContinue, Vector3? arrowPosition = null)
	{
		focusElement.SetFocus(text, tapToContinue, arrowPosition);
		this.currentFocusElement = focusElement;
	}

	private Vector3 GetCapturedTowerUIPosition()
	{
		// Finds the lane with the most friendly units, casts its ID to byte to fetch that lane's
		// cannon, and projects the cannon onto the canvas.
		return this.WorldPositonToRect(Singleton<CannonManager>.instance.GetCannon((byte)CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Friendly, 1)).transform.position);
	}

	/// <summary>
	/// Averages the world positions of units in the Attack state, lifts the result 1.35 up and
	/// projects it. Two attackers at x = 2 and x = 4 give x = 3. With no attackers this returns
	/// world zero unprojected.
	/// </summary>
	private Vector3 GetBattlingUnits()
	{
		List<UnitController> allActiveUnits = Singleton<UnitManager>.instance.allActiveUnits;
		List<UnitController> list = new List<UnitController>();
		for (int i = 0; i < allActiveUnits.Count; i++)
		{
			if (allActiveUnits[i].state == UnitState.Attack)
			{
				list.Add(allActiveUnits[i]);
			}
		}
		if (list.Count == 0)
		{
			return Vector3.zero;
		}
		Vector3 vector = Vector3.zero;
		for (int j = 0; j < list.Count; j++)
		{
			vector += list[j].transform.position;
		}
		vector /= (float)list.Count;
		return this.WorldPositonToRect(vector + Vector3.up * 1.35f);
	}

	private Vector3 WorldPositonToRect(Vector3 worldPosition)
	{
		// Projects the world point to a screen point with the in-game camera, then maps that point
		// onto the plane of the game canvas's RectTransform using the canvas's own camera. If that
		// mapping fails, the result is Vector3.zero.
		Vector2 vector = Singleton<InGameCameraController>.instance.GetComponent<Camera>().WorldToScreenPoint(worldPosition);
		Vector3 result;
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(Singleton<UIGameController>.instance.GetComponent<RectTransform>(), vector, Singleton<UIGameController>.instance.GetComponent<Canvas>().worldCamera, out result))
		{
			return result;
		}
		return Vector3.zero;
	}

	private Vector3 GetDamageMarkerPosition()
	{
		// Returns the first marker in the found array that is not in its pool; if all are pooled
		// or none exist, returns zero.
		UIVillageDamageEffectController[] array = UnityEngine.Object.FindObjectsOfType<UIVillageDamageEffectController>();
		for (int i = 0; i < array.Length; i++)
		{
			if (!array[i].isInPool)
			{
				return array[i].transform.position;
			}
		}
		return Vector3.zero;
	}
}
