/*
 * Quits the application when Escape, which Unity reports for the Android back button, is pressed.
 */
using UnityEngine;
public class AndroidDebugKeys : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
