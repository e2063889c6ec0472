/*
 * Scrolls a UITexture's UV offset every frame at the U and V rates times elapsed time, keeping the
 * rect size and wrapping with modulo 1. Example: rate 0.25 at 6 seconds gives 0.5.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UITextureAnimateTile : MonoBehaviour
{
	[SerializeField]
	public float U_AnimationRate;

	[SerializeField]
	public float V_AnimationRate;

	private UITexture uiTexture;

	void Awake()
	{
		uiTexture = GetComponent<UITexture>();
	}

	void LateUpdate()
	{
		uiTexture.uvRect = new Rect((U_AnimationRate * Time.time) % 1f,
		                            (V_AnimationRate * Time.time) % 1f,
		                            uiTexture.uvRect.width,
		                            uiTexture.uvRect.height);
	}
}
