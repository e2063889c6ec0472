/*
 * Spinner module that, on Init, moves its whole hierarchy onto its parent's layer.
 */
using UnityEngine;

public class SpinnerModule : UIController.UIModule
{
	public override void Init()
	{
		base.Init();
		base.gameObject.SetLayerRecursively(base.transform.parent.gameObject.layer);
	}
}
