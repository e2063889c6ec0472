using UnityEngine;

/// <summary>
/// Holds the models of every unit of a titan (the bundle's model parent is put under it) and shows
/// the one of the unit being spawned. Without a model for the unit (missing art) the unit keeps
/// the Animation on this object.
/// </summary>
public class UnitModelController : MonoBehaviour
{
    public ModelInfo[] models = new ModelInfo[0];

    public ModelInfo activeModel { get; private set; }

    public void LocateModelInfos()
    {
        models = GetComponentsInChildren<ModelInfo>(true);
        for (int i = 0; i < models.Length; i++)
        {
            models[i].gameObject.SetActive(false);
        }
    }

    public void ShowModel(int unitID)
    {
        activeModel = null;
        for (int i = 0; i < models.Length; i++)
        {
            bool isUnit = models[i].modelID == unitID && activeModel == null;
            models[i].gameObject.SetActive(isUnit);
            if (isUnit)
                activeModel = models[i];
        }
    }

    public Animation GetAnimationComponent()
    {
        if (activeModel && activeModel.animation)
            return activeModel.animation;
        return GetComponent<Animation>();
    }
}
