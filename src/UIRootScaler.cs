/*
 * Sets the NGUI root to constrained scaling with a manual height chosen from the screen size, and
 * does this in Awake, including in the editor.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
[ExecuteInEditMode]
public class UIRootScaler : MonoBehaviour {

	public static float scaleFactor = 1;

	public bool UpdateRunTime;


	void Awake() {		
		OldUpdateRootScaling();
	}

	private void NewUpdateRootScaling() {
		UIRoot root = GetComponent<UIRoot>();
		root.scalingStyle = UIRoot.Scaling.Constrained;
		if(Screen.height >= 1080)
		{
			scaleFactor = .5f;
		}
		else if(Screen.height < 640)
		{
			scaleFactor = 2.0f;
		}
		else
		{
			scaleFactor = 1;
		}
		
		root.manualHeight = (int)Mathf.Round(Screen.height * scaleFactor);
		scaleFactor = 1 / scaleFactor;
	}

	private void OldUpdateRootScaling() {

		UIRoot root = GetComponent<UIRoot>();
		root.scalingStyle = UIRoot.Scaling.Constrained;
		// Screens taller than 1.5 times their width and more than 640 high scale to a 960
		// reference width. Example: 1080x1920 gives 1920 / (1080 / 960) = 1706. Tall screens of
		// 640 or less keep their height, and other screens use 640.
		if ((float)Screen.height / (float)Screen.width > 1.5f) {
			float temp = (float)Screen.height;

			if (temp > 640) {
				float ratio = (float)Screen.width / 960;
				ratio = (float)Screen.height / ratio;
				root.manualHeight = (int)(ratio);
			}
		} else {
			root.manualHeight = 640;
		}
	}


}
