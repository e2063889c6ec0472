/*
 * Shows a single HP dot sprite; Toggle picks the empty, local, remote or extra sprite from the
 * state, and the sprite reference is found in Awake.
 */
using UnityEngine;

public class UIUnitHPController : MonoBehaviour {

	[SerializeField] private Sprite emptyDot;
	[SerializeField] private Sprite localDot;
	[SerializeField] private Sprite remoteDot;
	[SerializeField] private Sprite extraDot;
	private UI2DSprite sprite;

	public enum UIUnitHPState {None, Empty, Full, Extra}

	public void Toggle (UIUnitHPState hpState, bool isLocal)
	{
		// None only hides the sprite; the switch has no None case, so the previous sprite stays
		// assigned.
		sprite.enabled = hpState != UIUnitHPState.None;

		switch (hpState)
		{
			case UIUnitHPState.Empty:
				sprite.sprite2D = emptyDot; 
			break;

			case UIUnitHPState.Full:
				sprite.sprite2D = isLocal ? localDot : remoteDot;
			break;

			case UIUnitHPState.Extra:
				sprite.sprite2D = extraDot;
			break;
		}
	}

	void Awake ()
	{
		sprite = GetComponentInChildren<UI2DSprite>();
	}
}
