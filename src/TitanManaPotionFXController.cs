using System.Collections;
using UnityEngine;

/// <summary>
/// The glow around a titan drinking a mana potion (the ManaPotion state): the effect's animator
/// plays its impact once and the titan's tintable parts flash in the mana colour.
/// </summary>
public class TitanManaPotionFXController : MonoBehaviour
{
	[SerializeField]
	private Animator anim;

	[SerializeField]
	private float duration = 2f;

	private TitanAnimationController animationController;

	private int impactHash = Animator.StringToHash("impact");

	public void Init(TitanAnimationController animationController)
	{
		this.animationController = animationController;
		ToggleAnimator(false);
	}

	public void Show()
	{
		StopAllCoroutines();
		StartCoroutine(CoShow());
	}

	private IEnumerator CoShow()
	{
		ToggleAnimator(true);
		anim.Play(impactHash, 0, 0f);
		// In the menu (no Init) the titan's skin is found above this object.
		TitanSkinController skin = animationController ? animationController.skinController : GetComponentInParent<TitanSkinController>();
		if (skin && skin.isInited)
		{
			skin.DoManaTintColor();
		}
		yield return new WaitForSeconds(duration);
		ToggleAnimator(false);
	}

	private void ToggleAnimator(bool toggle)
	{
		if (anim)
		{
			anim.enabled = toggle;
		}
	}
}
