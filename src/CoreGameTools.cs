using System.Collections.Generic;

/// <summary>
/// The match's targeting rules: which players and lanes an effect reaches, the lane choices the
/// tutorial makes for the local player, and stat changes on units.
/// </summary>
public static class CoreGameTools
{
    /// <summary>
    /// Friendly reaches the requester's own side, Enemy the other side, All both and None nobody.
    /// </summary>
    public static bool IsTargetPlayer(int requesterPlayerID, int targetPlayerID, PlayerTargetType playerTarget)
    {
        switch (playerTarget)
        {
            case PlayerTargetType.Friendly: return requesterPlayerID == targetPlayerID;
            case PlayerTargetType.Enemy: return requesterPlayerID != targetPlayerID;
            case PlayerTargetType.All: return true;
            default: return false;
        }
    }

    public static bool IsTargetPlayer(IDestructibleController requester, IDestructibleController target, PlayerTargetType playerTarget)
    {
        return IsTargetPlayer(GetPlayerID(requester), GetPlayerID(target), playerTarget);
    }

    /// <summary>
    /// Targeted reaches the same lane only, All every lane and None no lane.
    /// </summary>
    public static bool IsLaneTarget(int laneID, int targetLaneID, LaneTargetType laneTarget)
    {
        return laneTarget == LaneTargetType.All || (laneTarget == LaneTargetType.Targeted && laneID == targetLaneID);
    }

    public static bool IsLaneTarget(LaneController lane, LaneController targetLane, LaneTargetType laneTarget)
    {
        return laneTarget == LaneTargetType.All || (laneTarget == LaneTargetType.Targeted && lane != null && lane == targetLane);
    }

    /// <summary>
    /// The lane holding most units of that side, seen from the local player; the given lane when
    /// no lane holds any.
    /// </summary>
    public static int GetLaneIDWithMostUnits(PlayerTargetType playerTarget, int defaultLaneID)
    {
        int result = defaultLaneID;
        int most = 0;
        LaneController[] lanes = LaneManager.instance.laneControllers;
        for (int i = 0; i < lanes.Length; i++)
        {
            int count = Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, playerTarget, lanes[i].laneID, false, false, LaneTargetType.Targeted).Count;
            if (count > most)
            {
                most = count;
                result = lanes[i].laneID;
            }
        }
        return result;
    }

    /// <summary>
    /// The first lane whose cannon is held by that side, seen from the local player; the given lane
    /// when there is none.
    /// </summary>
    public static int GetLaneWithCaptureCannons(PlayerTargetType playerTarget, int defaultLaneID)
    {
        CannonController[] cannons = Singleton<CannonManager>.instance.cannons;
        for (int i = 0; i < cannons.Length; i++)
        {
            if (cannons[i].cannonOwner != null && IsTargetPlayer(PlayerManager.GetLocalPlayer().playerID, cannons[i].cannonOwner.playerID, playerTarget))
                return i;
        }
        return defaultLaneID;
    }

    public static int GetLaneWithNeutralCannons(int defaultLaneID)
    {
        CannonController[] cannons = Singleton<CannonManager>.instance.cannons;
        for (int i = 0; i < cannons.Length; i++)
        {
            if (cannons[i].cannonOwner == null)
                return i;
        }
        return defaultLaneID;
    }

    /// <summary>
    /// The units at or ahead of the owner on its lane, measured from the owner's village; the
    /// opponent walks the lane from the other end.
    /// </summary>
    public static List<UnitController> GetUnitsInFront(UnitController owner, List<UnitController> units)
    {
        List<UnitController> result = new List<UnitController>();
        for (int i = 0; i < units.Count; i++)
        {
            float laneT = units[i].playerID == owner.playerID ? units[i].laneT : owner.lane.maxDistance - units[i].laneT;
            if (laneT >= owner.laneT)
                result.Add(units[i]);
        }
        return result;
    }

    /// <summary>
    /// Puts a stat condition on the target; with an aura it reaches the units the aura selects
    /// around the target instead. A harmful change of the target itself does not reach it while it
    /// is spell-shielded unless ignoreImmunity, nor a stat that one of its conditions holds
    /// disabled unless ignoreConditionalStatImmunity. A permanent change lasts for good.
    /// </summary>
    public static void StatChange(AbilityEffect abilityEffect, UnitController target, DestructibleStatType statType, float amount, StatBlendMode blendMode, bool disable, float duration, PlayerTargetType aura, LaneTargetType auraLane, bool isPermanent, bool ignoreImmunity, bool ignoreConditionalStatImmunity)
    {
        if (target == null)
            return;

        bool harmful = aura == PlayerTargetType.None && (disable || (blendMode == StatBlendMode.Add ? amount < 0 : amount < 1));
        if (harmful && !ignoreImmunity && target.conditions.GetCondition<DestructibleSpellShieldCondition>() != null)
            return;

        if (harmful && !ignoreConditionalStatImmunity)
        {
            List<DestructibleStatCondition> held = target.conditions.GetConditions<DestructibleStatCondition>();
            for (int i = 0; i < held.Count; i++)
            {
                if (held[i].statType == statType && held[i].disable)
                    return;
            }
        }

        target.conditions.AddCondition(new DestructibleStatCondition(abilityEffect, amount, disable, isPermanent ? float.MaxValue : duration, statType, aura, auraLane, false, blendMode));
    }

    /// <summary>
    /// A unit's player, a cannon's owner, or -1 for a neutral cannon.
    /// </summary>
    private static int GetPlayerID(IDestructibleController destructible)
    {
        UnitController unit = destructible as UnitController;
        if (unit != null)
            return unit.playerID;
        CannonController cannon = destructible as CannonController;
        return cannon != null && cannon.cannonOwner != null ? cannon.cannonOwner.playerID : -1;
    }
}
