using UnityEngine;

/// <summary>
/// Drives the _Alpha of renderers' own materials from an animator float (an animation curve
/// named curveName), like UVParameterControl does for the UV offset. Its owner switches it off
/// while the effect is idle.
/// </summary>
public class AlphaParameterControl : MonoBehaviour
{
	[SerializeField]
	private string curveName;
	[SerializeField]
	private Renderer[] renderers;
	[SerializeField]
	private Animator anim;

	void Start()
	{
		// Each renderer gets its own material copy, so the alpha does not leak into other objects.
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].sharedMaterial = new Material(renderers[i].material);
		}
	}

	void Update()
	{
		float alpha = anim.GetFloat(curveName);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].sharedMaterial.SetFloat("_Alpha", alpha);
		}
	}
}
