/*
 * Builds a lane path from node positions and maps a distance along it to a world position.
 * Cumulative node distances let GetLanePosition interpolate within the right segment, measuring
 * from the far end for the non-local player. Awake finds the child condition and VFX controllers,
 * and Init then initializes both, so Init must come after Awake. Normalize can rescale the
 * distances to a shared length without moving any node. Logical and visual scale factors are only
 * stored and returned.
 */
using UnityEngine;

public class LaneController : MonoBehaviour
{
    public int laneID { get; private set; } // May not be the same as the index in the lane array - clients have rotated lane arrays

    // Paths
    public Vector3[] nodes { get; private set; }
    private float[] distances;
    /// <summary>
    /// This is the cumulative length at the last node, so it is only valid once Init has filled
    /// distances.
    /// </summary>
    public float maxDistance { get { return distances[distances.Length - 1]; } }

    private float logicalScaleFactor;
    private float visualScaleFactor;

    // Componenets
    public ConditionController conditionController { get; private set; }
    public LaneVFXController vfxController { get; private set; }

    public void Init(int laneID, Vector3[] nodes)
    {
        this.laneID = laneID;
        this.nodes = nodes;

        CalculateNodeDistances();
        PositionLaneController();

        conditionController.Init();
        vfxController.Init(this);
    }

    /// <summary>
    /// Multiplies every cumulative distance so the last entry equals the given distance. For
    /// example, a raw length of 20 normalized to 10 halves each entry. Node positions stay where
    /// they are, so the shorter logical range still spans the same geometry.
    /// </summary>
    public void Normalize(float distance)
    {
        float scaleFactor = distance / maxDistance;
        for (int i = 0; i < distances.Length; i++)
        {
            distances[i] *= scaleFactor;
        }
    }

    public float GetVisualScaleFactor()
    {
        return visualScaleFactor;
    }

    public void SetVisualScaleFactor(float scaleFactor)
    {
        visualScaleFactor = scaleFactor;
    }

    public void SetLogicalScaleFactor(float scaleFactor)
    {
        logicalScaleFactor = scaleFactor;
    }

    public float GetLogicalScaleFactor()
    {
        return logicalScaleFactor;
    }

    public Vector3 GetLanePosition(float d, bool isLocalPlayer)
    {
        // The distance is clamped to the range from 0 to the total length. For the non-local
        // player it is then mirrored, so on a lane 10 long, d=2 becomes 8.
        d = Mathf.Clamp(d, 0, distances[distances.Length - 1]);

        if (!isLocalPlayer)
            d = distances[distances.Length - 1] - d;

        // Finds the first node whose cumulative distance exceeds d and lerps inside that segment.
        // With distances {0,4,10} and d=7, i is 2 and t=(7-4)/6=0.5. Because distances[0] is 0 and
        // d is never negative, a match is never at i=0.
        for (int i = 0; i < distances.Length; i++)
        {
            if (distances[i] > d)
            {
                float distanceBetweenNodes = (d - distances[i - 1]) / (distances[i] - distances[i - 1]);
                return Vector3.Lerp(nodes[i - 1], nodes[i], distanceBetweenNodes);
            }
        }

        // This is reached only when d equals the total length.
        return nodes[nodes.Length - 1];
    }

    public Vector3 GetVillageEntrancePosition(bool isLocalPlayer)
    {
        return GetLanePosition(1f, isLocalPlayer);
    }

    public void ManualUpdate()
    {
        conditionController.ManualUpdate();
        vfxController.ManualUpdate();
    }

    private void Awake()
    {
        conditionController = GetComponentInChildren<ConditionController>();
        vfxController = GetComponentInChildren<LaneVFXController>();
    }

    private void CalculateNodeDistances()
    {
        // distances[i] is the path length from node 0 to node i. So distances[0] is 0 and the
        // values never decrease.
        distances = new float[nodes.Length];

        float totalDistance = 0;
        for (int i = 0; i < nodes.Length; i++)
        {
            if (i > 0)
                totalDistance += Vector3.Distance(nodes[i - 1], nodes[i]);

            distances[i] = totalDistance;
        }
    }

    /// <summary>
    /// Places the controller at x 0, at the first node's z, and at a height halfway between the
    /// first and last nodes.
    /// </summary>
    private void PositionLaneController()
    {
        // Lane nodes are defined atop the towers (lane dudes collide with nodes - clients need to add tower height to node height)
        // We want the Lane Controller focus to be on the towers
        float y = nodes[0].y + (nodes[nodes.Length - 1].y - nodes[0].y) * 0.5f;
        transform.position = new Vector3(0, y, nodes[0].z);
    }
}
