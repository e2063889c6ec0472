/*
 * Serializable settings for one renderer: its texture path, an optional shader path and whether it
 * takes tint colours.
 */
using System;
using UnityEngine;

[Serializable]
public class GeoSet
{
	public Renderer renderer;

	public string texturePath;

	[Tooltip("Leave Empty for Default Unlit/Textured shader")]
	public string shaderPath;

	public bool isTintable = true;
}
