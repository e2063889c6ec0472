using UnityEngine;

/// <summary>
/// The boulder's model: sized to its lane; BoulderController spins boulderTransform as it rolls.
/// </summary>
public class BoulderModelController : MonoBehaviour
{
    public Transform boulderTransform;

    public void Init(UnitSpellData unitSpellData, LaneController lane)
    {
        transform.localScale = Vector3.one * lane.GetLogicalScaleFactor();
        boulderTransform.localRotation = Quaternion.identity;
    }
}
