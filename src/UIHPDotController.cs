/*
 * Pooled HP dot whose image UIUnitHPManager colours; Init defers by one frame, then plays a green
 * pop effect at the dot if the effect pool has one spare.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class UIHPDotController : Poolable
{
	public Image image;

	public override void ResetPoolable ()
	{
	}

	public void Init()
	{
		StartCoroutine(CoInit());
	}

	IEnumerator CoInit()
	{
		// Waits one frame before spawning the effect.
		yield return null;
		if(!Singleton<UIUnitManager>.instance.uiDotEffectPool.IsPoolEmpty)
			((UIHPDotEffectController)Singleton<UIUnitManager>.instance.uiDotEffectPool.GetPoolable()).Init(this.transform, false);
	}
}
