using UnityEngine;

/// <summary>
/// Base of the models that a player's titan and island place: Init keeps the player's settings and
/// turns the model to its side. model is the loaded model object (IslandController sets it).
/// </summary>
public class BaseModelController : MonoBehaviour
{
    public GameObject model;

    protected PlayerGameSettings mySettings;

    public virtual void Init(PlayerGameSettings settings)
    {
        mySettings = settings;
        SetModelOrientation();
    }

    /// <summary>
    /// A model that is not mirrored keeps its orientation.
    /// </summary>
    protected virtual void SetModelOrientation()
    {
    }
}
