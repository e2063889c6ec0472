/*
 * Styles a tab button by its state. Normal hides the overlay and tints the label with the
 * deselected style. Disabled shows the overlay and uses the selected style, so the disabled state
 * marks the current tab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class TabUIButtonStateHandler : AbstractUIButtonStateHandler
{
	#region Constants

	const string SELECTED_LABEL_COLOR_STYLE_NAME = "Yellow";
	const string DESELECTED_LABEL_COLOR_STYLE_NAME = "Disabled";

	#endregion

	#region Visible-In-Editor Fields

	[SerializeField]
	private UISprite _btn_Overlay;
	
	[SerializeField]
	private UILabelStylesData _labelStylesData;

	#endregion

	protected override void StateChanged(UIButtonColor.State oldState, UIButtonColor.State newState)
	{
		// States other than Normal and Disabled leave the overlay and label as they are.
		switch (newState)
		{
		case UIButtonColor.State.Normal:
			{
				_btn_Overlay.enabled = false;
				
				Label.color = _labelStylesData.GetColorAndEffectsStyle(DESELECTED_LABEL_COLOR_STYLE_NAME).ColorTint;
			}
			break;
		case UIButtonColor.State.Disabled:
			{
				_btn_Overlay.enabled = true;
				
				Label.color = _labelStylesData.GetColorAndEffectsStyle(SELECTED_LABEL_COLOR_STYLE_NAME).ColorTint;
			}
			break;
		}
	}
}
