/*
 * Replaces the module's background by destroying any existing one, creating a Splash module by
 * name under this object with factor zero, then matching layers to the parent's.
 */
using System;
using UnityEngine;
using static UIMappings;
using static UIController;
using static UIController.GlobalModuleManager;
using static UIController.ScreenManager;

public class FancySpinningBackground : GlobalUIModule
{
	public UiSplash Background { get; private set; }

	public void SetBackground(string name)
	{
		if(null != Background)
		{
			UnityEngine.Object.Destroy(Background.gameObject);
		}

		Background = UIScreen.CreateModule<Splash>(gameObject, name);

		Background.SetFactor(0f);

		ExtensionMethods.SetLayerRecursively(gameObject, transform.parent.gameObject.layer);
	}
}
