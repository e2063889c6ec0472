/*
 * Does the same per-frame copy of an animator float into texture offsets as the mesh version, for
 * any renderer type. Reset, run when the component is added or reset in the editor, takes the
 * first Animator found on the root object or its children; Start falls back to this object's own
 * Renderer when none are listed.
 */
using UnityEngine;

public class UVParameterControlSkinned : MonoBehaviour
{
	protected enum UVMode {U_Only, V_Only, Both};

	[SerializeField]
	private string curveName;
	[SerializeField]
	private Renderer[] renderers;
	private Material[] dirtyMats;
	[SerializeField]
	private Animator anim;
	[SerializeField]
	private UVMode mode = UVMode.V_Only;

	void Reset()
	{
		anim = transform.root.GetComponentInChildren<Animator>();
	}

	void Start()
	{
		if(renderers.Length < 1)
		{
			renderers = new Renderer[1];
			renderers[0] = GetComponent<Renderer>();
		}

		dirtyMats = new Material[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			dirtyMats[i] = new Material(renderers[i].material);
			renderers[i].sharedMaterial = dirtyMats[i];
		}
		
		if (anim == null)
		{
			ExtensionMethods.LogError("Missing Animator assignment on this UvController", gameObject);
			this.enabled = false;
		}
	}
	
	void Update()
	{
		// If the anim is turned off we don't need to update
		if(!anim.enabled)
			return;

		// Modes behave as in the mesh version: V_Only sets y, U_Only sets x, and others leave the
		// offsets unchanged.
		switch (mode)
		{
			case UVMode.V_Only:
				for (int i = 0; i < renderers.Length; i++)
				{
					float newValue = anim.GetFloat(curveName);
					renderers[i].sharedMaterial.mainTextureOffset = new Vector2(renderers[i].sharedMaterial.mainTextureOffset.x, newValue);
				}
				break;
			case UVMode.U_Only:
				for (int i = 0; i < renderers.Length; i++)
				{
					float newValue = anim.GetFloat(curveName);
					renderers[i].sharedMaterial.mainTextureOffset = new Vector2(newValue, renderers[i].sharedMaterial.mainTextureOffset.y);
				}
				break;
			default:
				break;
		}
	}
}
