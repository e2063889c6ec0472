/*
 * Copies an animator float parameter into the texture offset of several mesh renderers each frame.
 * Start gives every renderer its own material copy and disables the component if no animator is
 * assigned.
 */
using UnityEngine;

public class UVParameterControl : MonoBehaviour
{
	protected enum UVMode {U_Only, V_Only, Both};

	[SerializeField]
	private string curveName;
	[SerializeField]
	private MeshRenderer[] meshRenderers;
	private Material[] dirtyMats;
	[SerializeField]
	private Animator anim;
	[SerializeField]
	private UVMode mode = UVMode.V_Only;

	void Start()
	{
		dirtyMats = new Material[meshRenderers.Length];
		for (int i = 0; i < meshRenderers.Length; i++)
		{
			// A copy per renderer keeps the offsets written in Update off other objects sharing
			// the material.
			dirtyMats[i] = new Material(meshRenderers[i].material);
			meshRenderers[i].sharedMaterial = dirtyMats[i];
		}
		
		if (anim == null)
		{
			ExtensionMethods.LogError("Missing Animator assignment on this UvController", gameObject);
			this.enabled = false;
		}
	}
	
	void Update()
	{
		switch (mode)
		{
			// V_Only writes the value into y and U_Only into x, keeping the other coordinate; any
			// other mode, Both included, changes nothing.
			case UVMode.V_Only:
				for (int i = 0; i < meshRenderers.Length; i++)
				{
					float newValue = anim.GetFloat(curveName);
					meshRenderers[i].sharedMaterial.mainTextureOffset = new Vector2(meshRenderers[i].sharedMaterial.mainTextureOffset.x, newValue);
				}
				break;
			case UVMode.U_Only:
				for (int i = 0; i < meshRenderers.Length; i++)
				{
					float newValue = anim.GetFloat(curveName);
					meshRenderers[i].sharedMaterial.mainTextureOffset = new Vector2(newValue, meshRenderers[i].sharedMaterial.mainTextureOffset.y);
				}
				break;
			default:
				break;
		}
	}
}
