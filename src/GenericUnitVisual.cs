using UnityEngine;

/// <summary>
/// A visual attached to a unit model (a glowing staff, a trail); the model's ModelInfo holds it,
/// animation events and the unit's animation controller play and stop it.
/// </summary>
public abstract class GenericUnitVisual : MonoBehaviour
{
    public abstract void Activate(UnitController unitController);

    public virtual void Play()
    {
    }

    public virtual void Stop()
    {
    }
}
