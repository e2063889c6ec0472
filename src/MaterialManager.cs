/*
 * Returns a unit's material by owner: the first holder with a matching ID gives mats[0] for the
 * local player and mats[1] for anyone else. An unknown ID logs an error and returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaterialManager : Singleton<MaterialManager>
{
	public List<MaterialsHolder> materials = new List<MaterialsHolder>();

	public IEnumerator PrepareMaterials()
	{
		yield break;
	}

    public Material GetUnitMaterial(PlayerController owner, int unitID)
	{
		int ownerIndex = owner.isLocalPlayer ? 0 : 1;
		//Get material here.
		for (int i = 0; i < materials.Count; i++)
		{
			if(materials[i].ID == unitID)
			{
				return materials[i].mats[ownerIndex];
			}
		}

		ExtensionMethods.LogError("Unit tried asking me for a material with an unknown ID: " + unitID);
		return null;
	}
}

[System.Serializable]
public class MaterialsHolder
{
	public MaterialsHolder() 
	{
	}
	public int ID;
	public Material[] mats = new Material[2];
}
