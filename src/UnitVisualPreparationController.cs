/*
 * Builds a unit's visual models over several frames, one model for each entry of
 * InterfaceStaticData.units. Each model is loaded asynchronously from Resources, parented under
 * the unit's modelController at zero local offset, tagged with that unit's ID, and stored at the
 * same index as its unit data. After all models are placed, the model controller locates them and
 * the animation controller prepares its visuals. PrepareVisuals must start the process, because it
 * sets the unitController that LoadMesh reads.
 */
using System;
using UnityEngine;
using System.Collections;
public class UnitVisualPreparationController : MonoBehaviour
{
	private UnitController unitController;

	public IEnumerator PrepareVisuals(PlayerController playerController, UnitController unitController)
	{
		this.unitController = unitController;
		int titanID = playerController.settings.titanID;
		yield return base.StartCoroutine(this.LoadMesh(titanID));
		yield break;
	}

	private IEnumerator LoadMesh(int titanID)
	{
		this.unitController.modelController.models = new ModelInfo[InterfaceStaticData.units.Length];
		int i = 0;
		while (i < InterfaceStaticData.units.Length)
		{
			string path = "Units/Models" + InterfaceStaticData.units[i].modelPath;
			// An empty modelPath leaves only the prefix, so the small_minion model is used
			// instead.
			if (path == "Units/Models")
			{
				path = "Units/Models/Giant/small_minion";
			}
			ResourceRequest req = Resources.LoadAsync<GameObject>(path);
			while (!req.isDone)
			{
				yield return null;
			}
			// A missing asset switches the path to small_minion. The path is then loaded a second
			// time whether or not this fallback applied.
			if (req.asset == null)
			{
				ExtensionMethods.LogError("Couldnt find a unit model here: " + path + " I will use small_minion as a fallback", null);
				path = "Units/Models/Giant/small_minion";
			}
			req = Resources.LoadAsync<GameObject>(path);
			while (!req.isDone)
			{
				yield return null;
			}
			yield return null;
			GameObject model = UnityEngine.Object.Instantiate(req.asset) as GameObject;
			ModelInfo modelInfo = model.GetComponent<ModelInfo>();
			modelInfo.modelID = InterfaceStaticData.units[i].ID;
			model.transform.parent = this.unitController.modelController.transform;
			model.transform.localRotation = Quaternion.identity;
			model.transform.localPosition = Vector3.zero;
			this.unitController.modelController.models[i] = modelInfo;
			i++;
		}
		yield return null;
		this.unitController.modelController.LocateModelInfos();
		this.unitController.animationController.PrePareVisuals();
		yield break;
	}

	private void OnDestroy()
	{
		this.unitController = null;
	}
}
