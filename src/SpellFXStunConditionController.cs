/*
 * Tints a unit with stunColor through its flash controller while active; Deactivate resets the
 * tint to white with the same blend mode and returns to the pool, so Activate must come first.
 */
using UnityEngine;

public class SpellFXStunConditionController : ISustainVFXController
{
	[SerializeField]
	private Color stunColor;

	[SerializeField]
	private bool isAdditive;

	private UnitController unitController;

	override public void Activate(UnitController unitController)
	{
		this.unitController = unitController;
		this.unitController.animationController.flashController.SetCustomColor(stunColor, isAdditive);
	}

	public override void Deactivate() 
	{
		unitController.animationController.flashController.SetCustomColor(Color.white, isAdditive);
		ReturnToPool();
	}
}
