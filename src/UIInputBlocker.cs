/*
 * Full-screen module that catches clicks and passes them to a caller's action, with an optional
 * spinner and background. Show fades the background to full or near-zero alpha over 0.2 seconds.
 * Hide fades it to near zero over 0.1 seconds and then hides the module.
 */
using System;
using UnityEngine;

public class UIInputBlocker : UIController.UIModule
{
    [SerializeField] private UISprite background;
    [SerializeField] private GameObject spinnerHolder;

    private SpinnerModule spinner;
    private Action clickAction;

    private Action<bool> CoroutineStopper;

    public override void Init()
    {
        UIEventListener.Get(gameObject).onClick = a => clickAction.SafeInvoke();
        spinner = UIController.ScreenManager.UIScreen.CreateModule<SpinnerModule>(spinnerHolder, null);
        spinner.gameObject.SetLayerRecursively(gameObject.layer);
        background.alpha = 0.01f;
    }

    public void Show(bool displaySpinner, bool displayBackground, Action click)
    {
        Show(() =>
        {
            spinner.gameObject.SetActive(displaySpinner);

            if (displaySpinner)
            {
                spinner.Show();
            }

            // Stops any fade still running, so two fades never fight over the alpha.
            CoroutineStopper.SafeInvoke(false);
            // Captures the current alpha so an interrupted fade continues from where it stopped,
            // with no jump.
            var state = background.alpha;
            CoroutineStopper = this.Delay(0.2f,
                () => { background.alpha = displayBackground ? 1 : 0.01f; },
                f => { background.alpha = Mathf.Lerp(state, displayBackground ? 1 : 0.01f, f); }
                );

            clickAction = click;
        });
    }

    public override void Hide()
    {
        spinner.Hide();
        CoroutineStopper.SafeInvoke(false);
		
		var state = background.alpha;
		
		// The base Hide runs only once the fade finishes, so the background fades out before the
		// module goes away.
		CoroutineStopper = this.Delay(0.1f, 
		//Action
		() => { 
				background.alpha = 0.01f;
				base.Hide(); 
			}, 
		//Action
		f => { background.alpha = Mathf.Lerp(state, 0.01f, f); }
		);
		
    }
}
