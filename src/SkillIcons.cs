/*
 * Returns a sprite for an orb ID, clamping IDs outside the array to its first or last entry.
 */
using UnityEngine;

public class SkillIcons : MonoBehaviour , UIAbstractOrbIconController
{
	[SerializeField]
	private Sprite[] sprites;

	#region UIAbstractOrbIconController implementation
	public Sprite GetSprite (int orbID)
	{
		return sprites[Mathf.Clamp(orbID,0,sprites.Length - 1)];
	}
	#endregion
}
