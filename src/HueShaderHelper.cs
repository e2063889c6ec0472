/*
 * Writes a hue into the shared material's _ColorMask.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class HueShaderHelper : MonoBehaviour {

	[SerializeField]
	private float hue;
	
	public void SetHue(float hue)
	{
		this.hue = hue % 360;
		// Degrees become radians (.0174532925 is pi/180), and cos and sin are mapped from -1..1 to
		// 0..1, so 90 gives (0.5, 1, 0, 0).
		GetComponent<Renderer>().sharedMaterial.SetColor("_ColorMask",new Color(Mathf.Cos(this.hue*.0174532925f)*.5f+.5f, Mathf.Sin(this.hue*.0174532925f)*.5f+.5f, 0f, 0f));
	}
}
