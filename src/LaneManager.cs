/*
 * Creates one lane controller per lane object, reading each lane's nodes from its child
 * transforms, and exposes the manager through a static instance set in Awake. After creation, each
 * lane records its raw length relative to lane 0 as a logical scale factor. Every lane except lane
 * 0 is then normalized to lane 0's length. Lane lookups, health totals and damage totals are built
 * on UnitManager queries and CoreGameTools. Update ticks every lane only once Init has run.
 */
using System.Collections.Generic;

using UnityEngine;

public class LaneManager : MonoBehaviour
{
    public static LaneManager instance { get; private set; }

    [SerializeField]
    private LaneController lanePrefab;

    public LaneController[] laneControllers { get; private set; }

    public void Init(GameObject[] laneGameObjects)
    {
        laneControllers = new LaneController[laneGameObjects.Length];

        for (int i = 0; i < laneGameObjects.Length; i++)
        {
            // The child order of each lane object sets the node order, so the first child is the
            // start of the path.
            Vector3[] nodes = new Vector3[laneGameObjects[i].transform.childCount];
            for (int j = 0; j < nodes.Length; j++)
            {
                nodes[j] = laneGameObjects[i].transform.GetChild(j).transform.position;
            }

            laneControllers[i] = Instantiate(lanePrefab) as LaneController;
            laneControllers[i].transform.parent = transform;
            // Lane IDs here are array indices.
            laneControllers[i].Init(i, nodes);
            // The visual scale is read from the local island's tower pivot with the same index, so
            // that array needs at least as many entries as there are lanes.
            laneControllers[i].SetVisualScaleFactor(Singleton<SceneryController>.instance.localIsland.towerPivots[i].transform.localScale.z);
        }

        for (int i = 0; i < laneControllers.Length; i++)
        {
            // This ratio uses the raw lengths, so it must be computed before Normalize changes
            // them. Lane 0 is never normalized, so its length stays the reference for the rest.
            laneControllers[i].SetLogicalScaleFactor(laneControllers[i].maxDistance / laneControllers[0].maxDistance);

            // For example, take lane 0 of length 10 and lane 1 of raw length 15. Lane 1 gets a
            // logical factor of 1.5, and then its distances are scaled by 10/15 so they end at 10.
            if (i > 0)
                laneControllers[i].Normalize(laneControllers[0].maxDistance);
        }
    }

    /// <summary>
    /// Searches by laneID rather than by array index, and returns null when no lane matches.
    /// </summary>
    public LaneController GetLane(int laneID)
    {
        for (int i = 0; i < laneControllers.Length; i++)
        {
            if (laneControllers[i].laneID == laneID)
                return laneControllers[i];
        }

        return null;
    }

    /// <summary>
    /// Returns an empty list when no lane passes IsLaneTarget.
    /// </summary>
    public List<LaneController> GetLanes(int laneID, LaneTargetType laneTarget)
    {
        List<LaneController> lanes = new List<LaneController>();

        for (int i = 0; i < laneControllers.Length; i++)
        {
            if (CoreGameTools.IsLaneTarget(laneControllers[i].laneID, laneID, laneTarget))
                lanes.Add(laneControllers[i]);
        }

        return lanes;
    }

    // Checks the strength of dudes on either side of a lane to determine the dominance
    public LaneDominance EvaluateLaneDominance(int laneID)
    {
        // The difference is taken from the AI player's side. A diff of -3 or less gives
        // Outnumbered, 3 or more gives Dominated, and exactly ±2 gives Neutral. Anything from -1
        // to 1, for example diff=1, falls through to Empty.
        int diff = GetTotalHpInLane(laneID, PlayerManager.GetAIPlayer());

        if (diff <= -3)
            return LaneDominance.Outnumbered;
        else if (diff >= 3)
            return LaneDominance.Dominated;
        else if (Mathf.Abs(diff) == 2)
            return LaneDominance.Neutral;
        else
            return LaneDominance.Empty;
    }

    // Checks how much more total health than the opponent there is in a lane
    public int GetTotalHpInLane(int laneID, PlayerController requester)
    {
        int playerHp = 0;
        int oppHp = 0;

        // GetUnits queries units that are enemies of the player passed in. The first sum therefore
        // covers enemies of the requester's opponent, the second covers enemies of the requester,
        // and the result is first minus second.
        List<UnitController> playerUnits = GetUnits(laneID, PlayerManager.GetOppositePlayer(requester));
        for (int i = 0; i < playerUnits.Count; i++)
        {
            playerHp += playerUnits[i].health;
        }
        playerUnits = GetUnits(laneID, requester);
        for (int i = 0; i < playerUnits.Count; i++)
        {
            oppHp += playerUnits[i].health;
        }

        int diff = playerHp - oppHp;

        return diff;
    }

    public int GetTotalAPInLane(int laneID, PlayerController requester)
    {
        List<UnitController> playerUnits = GetUnits(laneID, requester);
        int result = 0;
        for (int i = 0; i < playerUnits.Count; i++)
        {
            // Each unit's Damage stat is truncated before summing, so damage values of 2.7 and 3.9
            // add up to 5.
            result += (int)playerUnits[i].stats.GetStatValue(DestructibleStatType.Damage, false);
        }

        return result;
    }

    public List<UnitController> GetUnits(int laneID, PlayerController requester)
    {
        return Singleton<UnitManager>.instance.GetUnits(requester.playerID, PlayerTargetType.Enemy, laneID, false, false, LaneTargetType.Targeted);
    }

    private void Awake()
    {
        // Whichever LaneManager runs Awake last becomes the shared instance.
        instance = this;
    }

    private void Update()
    {
        // Lanes are skipped until Init has created them.
        if (laneControllers == null)
            return;

        for (int i = 0; i < laneControllers.Length; i++)
        {
            laneControllers[i].ManualUpdate();
        }
    }
}
