using UnityEngine;

public class MayaCamConverter : MonoBehaviour {
	public float mayaFOV;

	private float aspect;

	void Start () {
	}
	
	public void ConvertCameraSettings () {
		aspect = (float)Screen.width / Screen.height;
		
		// Treats mayaFOV as radians and turns it into a vertical angle for the screen aspect, but
		// Camera.fieldOfView takes degrees and no conversion is applied. Example: 1.0 rad at 16:9
		// gives about 0.58.
		float fov = 2 * (float)Mathf.Atan(Mathf.Tan(mayaFOV / 2f) / aspect);
		GetComponent<Camera>().fieldOfView = fov;
	}
}
