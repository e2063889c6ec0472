using UnityEngine;

public class MayaCamConverter : MonoBehaviour {
	public float mayaFOV;

	private float aspect;

	void Start () {
	}
	
	public void ConvertCameraSettings () {
		aspect = (float)Screen.width / Screen.height;
		
		// Treats mayaFOV as radians and turns it into a vertical angle for the screen aspect, then
		// converts it to degrees, which Camera.fieldOfView takes. Example: 1.0 rad at 16:9
		// gives about 0.58 rad before the conversion.
		float fov = 2 * (float)Mathf.Atan(Mathf.Tan(mayaFOV / 2f) / aspect) * Mathf.Rad2Deg;
		GetComponent<Camera>().fieldOfView = fov;
	}
}
