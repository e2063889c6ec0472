/*
 * Serializable pairing of renderers with a set of textures chosen by index.
 */
using UnityEngine;

[System.Serializable]
public class MaterialTexturePair {
	public Renderer[] renderers;
	public Texture[] textures;
}
