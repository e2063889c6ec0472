/*
 * Loading screen module with a progress bar and status text; Init resets it to zero progress and
 * an empty status.
 */
using UnityEngine;

public class LoadModule : UIController.UIModule
{
	[SerializeField]
	private UILabel statusLabel;

	[SerializeField]
	private UISlider slider;

	public override void Init()
	{
		SetProgress(0f);
		SetStatus(string.Empty);
	}

	public void SetProgress(float factor)
	{
		slider.value = factor;
	}

	public void SetStatus(string status)
	{
		statusLabel.text = status;
	}
}
