/*
 * Pooled pop effect shown at an HP dot, red when a dot is lost and green when one is added. Start
 * builds one tween chain that grows to 1.1 while turning 25 degrees, then shrinks to zero. Init
 * reuses that chain through restart, and finishing the chain returns the object to its pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIHPDotEffectController : Poolable
{
	[SerializeField] private Sprite redSprite;
	[SerializeField] private Sprite greenSprite;
	private Image image;

	GoTweenChain chain;

	void Start ()
	{
		chain = new GoTweenChain();
		// autoRemoveOnComplete is off so the same chain can be restarted on each reuse from the
		// pool.
		chain.append(new GoTween(transform, 0.08f, new GoTweenConfig().scale(1.1f).localRotation(Quaternion.Euler(Vector3.forward * 25f), true)));
		chain.append(new GoTween(transform, 0.15f, new GoTweenConfig().scale(0f).localRotation(Quaternion.Euler(Vector3.forward * 25f), true)));
		chain.setOnCompleteHandler(OnAnimationComplete);
		chain.autoRemoveOnComplete = false;
	}

	public void Init(Transform target, bool isRed)
	{
		image.sprite = isRed ? redSprite : greenSprite;
		image.SetNativeSize();
		// Parented to the dot's grandparent, so the effect is not a child of the dot itself.
		transform.SetParent(target.parent.parent);
		transform.position = target.position;
		// A random starting angle makes consecutive pops look different.
		transform.localRotation = Quaternion.Euler(Vector3.forward * UnityEngine.Random.Range(0,360));

		chain.restart();
	}

	void OnAnimationComplete (AbstractGoTween tween)
	{
		ReturnToPool();
	}

	void OnDestroy()
	{
		if(chain!=null)  chain.destroy();
		Go.killAllTweensWithTarget(transform);

		redSprite = null;
		greenSprite = null;
	}

	void Awake ()
	{
		image = GetComponent<Image>();
		image.SetNativeSize();
	}
}
