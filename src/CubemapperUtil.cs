/*
 * Assigns a Cubemapper's render texture to the named texture properties on this object's renderer
 * materials, once, on the first Update after the component starts.
 */
using UnityEngine;

public class CubemapperUtil : MonoBehaviour {
	
	public Cubemapper thisCubemapper;
	public string[] cubemapKeywords;

	private bool isCubemapSet = false;

	void Update () {
		// The flag limits the assignment to the first frame; later frames only test it.
		if (!isCubemapSet ) {
			SetCubemap();
			isCubemapSet = true; 
		}
	}

	void SetCubemap() {
		Material[] materials = GetComponent<Renderer>().materials;
		// Renderer.materials returns this renderer's own material instances, so the assignment
		// changes only this object. A material gets the texture for each listed keyword it has as
		// a property.
		foreach (Material m in materials) {
			foreach (string s in cubemapKeywords) {
				if (m.HasProperty (s)) {
					m.SetTexture(s, thisCubemapper.GetRenderTexture()  );
				}
			}
		}
	}
}
