using UnityEngine;

/// <summary>
/// Something on a lane that has stats and can be targeted: a unit or a cannon.
/// </summary>
public interface IDestructibleController
{
    int laneID { get; }
    int unitID { get; }
    DestructibleStats stats { get; }
    Transform GetTransform();
}
