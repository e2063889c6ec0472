using UnityEngine;

/// <summary>
/// Base of a titan's power effect: TitanAnimationController gives itself with Init and calls Show
/// when the titan casts its power (the SpellCast state), Stop when the power is aborted.
/// </summary>
public abstract class TitanPowerFXController : MonoBehaviour
{
	protected float duration;

	protected Animator anim;

	protected TitanAnimationController animationController;

	public virtual void Init(TitanAnimationController animationController)
	{
		this.animationController = animationController;
	}

	public abstract void Show();

	/// <summary>
	/// Ends a running effect: its timed steps stop and its animator is switched off.
	/// </summary>
	public virtual void Stop()
	{
		StopAllCoroutines();
		if (anim)
		{
			anim.enabled = false;
		}
	}
}
