/*
 * Decides whether the AI should play a given orb on a given lane. Evaluate rejects orbs that
 * cannot be played there, then passes unit orbs to EvaluateUnit and spell orbs to EvaluateSpell.
 * Those read lane units, cannons (towers) and active spells through the game singletons and return
 * yes or no. A static mistake pool, filled by IsMistaken from the AI profile and shortened one
 * entry at a time by UpdateMistakePool, makes some unit drops pick the wrong tower on purpose.
 * Small helpers sum health, find the front unit, and count towers, ancients and unit states.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AIMainTactic {
    /// <summary>
    /// Static and shared by every caller; mistakePool[0] stays the current answer until
    /// UpdateMistakePool removes it.
    /// </summary>
    public static List<bool> mistakePool = new List<bool>();

    public enum MajorityType {
        Most = 0,
        Fewest = 1
    }

    public enum TowerState {
        Neutral = 0,
        Friendly = 1,
        NotFriendly = 2,
        Enemy = 3,
        NotEnemy = 4
    }

    public enum HealthState {
        Irrelevant,
        Full,
        MoreThanHalf,
        LessThanHalf
    }

    /// <summary>
    /// Chooses which test IsUnitsOnLanePosition applies; Irrelevant matches no unit.
    /// </summary>
    public enum LanePositionState {
        Irrelevant,
        HasNotPassedTower,
        HasPassedTower
    }

    public enum MiscTacticType {
        Boulder
    }

    public enum AttractionType {
        Avoid,
        SeekOut
    }

    public static bool Evaluate(PlayerController playerController, Orb orb, int laneID) {
        // Unplayable cases return before any lane or cannon lookup.
        if (orb == null || orb.data == null || !orb.CanOrbBeActivated() || !orb.IsOrbAllowed(laneID))
            return false;

        LaneController laneController = LaneManager.instance.GetLane(laneID);
        // Cannons are looked up by lane ID cast to byte, so a lane ID needs a cannon with that ID.
        CannonController cannonController = Singleton<CannonManager>.instance.GetCannon((byte)laneID);

        switch (orb.orbType) {
            case OrbType.Unit:
                return EvaluateUnit(playerController, orb, laneController, cannonController);

            case OrbType.Spell:
                return EvaluateSpell(playerController, orb, laneController, cannonController);

            default: return false;
        }
    }

    private static bool EvaluateUnit(PlayerController playerController, Orb orb, LaneController laneController, CannonController cannonController) {
        List<SpellObjectController> spells = Singleton<SpellManager>.instance.GetSpellControllers(laneController.laneID);
        for (int l = 0; l < spells.Count; l++) {
            // A boulder on this lane cast by anyone other than this AI blocks unit drops.
            if (spells[l].caster != playerController && spells[l].GetType() == typeof(BoulderController))
                return false;
        }

        UnitData data = (UnitData)orb.data;

        List<UnitController> ownFriendlyUnits = Singleton<UnitManager>.instance.GetUnits(playerController.playerID, PlayerTargetType.Friendly, laneController.laneID, false, false, LaneTargetType.Targeted);
        List<UnitController> ownEnemyUnits = Singleton<UnitManager>.instance.GetUnits(playerController.playerID, PlayerTargetType.Enemy, laneController.laneID, false, false, LaneTargetType.Targeted);

        int ownFriendlyTotalHP = GetTotalHP(ownFriendlyUnits);
        int ownEnemyTotalHP = GetTotalHP(ownEnemyUnits);

        // Tutorial only, when the opponent has exactly one active ancient: refuses a drop that
        // would bring friendly health up to an enemy ancient's health on this lane. For example, a
        // 20 HP unit plus 30 friendly HP against a 50 HP ancient is refused.
        if (Singleton<CoreGameTutorialController>.instance.isTutorial && NumberOfAncients(playerController) == 1) {
            for (int n = 0; n < ownEnemyUnits.Count; n++) {
                if (Singleton<StaticDataManager>.instance.GetUnitData(ownEnemyUnits[n].unitID).ancient) {
                    if (data.GetStatValue(DestructibleStatType.Health) + ownFriendlyTotalHP >= ownEnemyUnits[n].health)
                        return false;
                }
            }
        }

        // With friendly units present, a drop happens only while friendly health is not ahead and
        // the lane's tower is not this AI's. For example, 30 against 50 HP drops onto an enemy or
        // neutral tower; equal totals also pass.
        if (ownFriendlyUnits.Count > 0) {
            // If own total HP is greater, do not drop the unit
            if (ownFriendlyTotalHP > ownEnemyTotalHP)
                return false;

            // Maintain the lane
            if (cannonController.cannonOwner != playerController)
                return true;
        } else {
            // The front unit is the one with the highest laneT; if it has an
            // AbilityTransformToTarget effect, the drop is refused.
            UnitController unit = GetFrontUnit(ownEnemyUnits);
            if (unit != null && unit.abilityController.HasAbilityEffect(typeof(AbilityTransformToTarget)))
                return false;

            // If the opponent holds no tower, drop. Otherwise a normal pick drops where the tower
            // is not this AI's and a mistaken pick drops where it is. Both IsMistaken calls read
            // the same pool head and so agree.
            if (NumberOfCapturedTowers(playerController.opponent) == 0 ||
                ((IsMistaken(playerController) == false && cannonController.cannonOwner != playerController) ||
                    (IsMistaken(playerController) == true && cannonController.cannonOwner == playerController))) {
                // Capture an unattended tower
                return true;
            }
        }

        return false;
    }

    public static void UpdateMistakePool() {
        // An empty pool is left as is; IsMistaken refills it on the next read.
        if (mistakePool.Count > 0)
            mistakePool.RemoveAt(0);
    }

    private static bool EvaluateSpell(PlayerController playerController, Orb orb, LaneController laneController, CannonController cannonController) {
        SpellData data = (SpellData)orb.data;

        // If tower belongs to enemy, drop cannon drop if the other units hasn't pass the capture point
        if (data is CannonSpellData && cannonController.cannonOwner != playerController &&
            !IsUnitsOnLanePosition(Singleton<UnitManager>.instance.GetUnits(playerController.playerID, PlayerTargetType.Enemy, laneController.laneID, false, false, LaneTargetType.Targeted), AIMainTactic.LanePositionState.HasNotPassedTower)) {
            // Also reached when the lane has no enemy units, since the position check then finds
            // none short of the capture point.
            return true;
        }

        if (data is UnitSpellData) {
            // Counts friendly units with the All lane target, whereas the two lists below use the
            // spell's own lanes.
            int totalFriendlyUnits = Singleton<UnitManager>.instance.GetUnits(playerController.playerID, PlayerTargetType.Friendly, laneController.laneID, true, false, LaneTargetType.All).Count;

            // Do not cast any spell when the AI has less than 2 units or has no captured towers
            if (totalFriendlyUnits < 2 || NumberOfCapturedTowers(playerController) == 0)
                return false;

            UnitSpellData unitSpellData = (UnitSpellData)data;

            List<UnitController> ownFriendlyUnits = Singleton<UnitManager>.instance.GetUnits(playerController.playerID, PlayerTargetType.Friendly, laneController.laneID, true, true, unitSpellData.lanes);
            List<UnitController> ownEnemyUnits = Singleton<UnitManager>.instance.GetUnits(playerController.playerID, PlayerTargetType.Enemy, laneController.laneID, true, true, unitSpellData.lanes);

            if (Singleton<CoreGameTutorialController>.instance.isTutorial) {
                for (int n = 0; n < ownEnemyUnits.Count; n++) {
                    // In tutorials any enemy ancient in range blocks unit spells.
                    if (Singleton<StaticDataManager>.instance.GetUnitData(ownEnemyUnits[n].unitID).ancient)
                        return false;
                }
            }

            // Do not cast rolling boulder if there's no ownFriendlyUnits and no ownEnemyUnits
            if (unitSpellData.propagation.type == SpellPropagationType.LaneCondition && unitSpellData.HasStatChangeEffect(DestructibleStatType.MovementSpeed) && ownFriendlyUnits.Count + ownEnemyUnits.Count == 0)
                return false;

            if (unitSpellData.propagation.type == SpellPropagationType.RollOut) {
                // Roll-out spells need enemies; if friendly units are present, at least one must
                // already carry a spell shield.
                if ((ownFriendlyUnits.Count > 0 && !HasCondition<DestructibleSpellShieldCondition>(ownFriendlyUnits)) || ownEnemyUnits.Count == 0)
                    return false;
            }

            // Do not "move" a unit if there is already another boulderMoving
            List<SpellObjectController> controllers = Singleton<SpellManager>.instance.GetSpellControllers(laneController.laneID);
            // Any active spell on the lane blocks this spell unless it has both a move and a
            // spell-shield effect.
            if (controllers.Count > 0) {
                // If no "move" effect, do not cast if the spell is a boulder
                if (!unitSpellData.HasEffect<SpellEffectMove>() || !unitSpellData.HasEffect<SpellEffectSpellShield>())
                    return false;
            }

            // Do not use a spell "kill" unit when the unit(s) has a spell shield condition
            if (unitSpellData.playerTarget == PlayerTargetType.Enemy && HasCondition<DestructibleSpellShieldCondition>(ownEnemyUnits))
                return false;

            // Do not cast support spell if the ownFriendlyUnit is already being supported
            if (ownFriendlyUnits.Count > 0 && unitSpellData.HasEffect<SpellEffectSpellShield>() && HasCondition<DestructibleSpellShieldCondition>(ownFriendlyUnits, true))
                return false;

            // Freeze, roots and attack-speed spells need at least one friendly unit in the Attack
            // state; an empty friendly list fails.
            if (unitSpellData.HasEffect<SpellEffectFreeze>() || unitSpellData.HasEffect<SpellEffectRoots>() || unitSpellData.HasStatChangeEffect(DestructibleStatType.AttackSpeed)) {
                if (!CheckIfUnitState(ownFriendlyUnits, UnitState.Attack))
                    return false;
            }

            return true;
        }

        // Only unit spells and the cannon case above can pass; any other SpellData returns false.
        return false;
    }

    private static int GetTotalHP(List<UnitController> unitList) {
        int total = 0;
        for (int n = 0; n < unitList.Count; n++) {
            total += unitList[n].health;
        }

        return total;
    }

    /// <summary>
    /// Returns the unit with the largest laneT, keeping the earlier one on ties, or null for an
    /// empty list.
    /// </summary>
    private static UnitController GetFrontUnit(List<UnitController> unitList) {
        UnitController unit = null;
        for (int n = 0; n < unitList.Count; n++) {
            if (unit == null || unit.laneT < unitList[n].laneT) {
                unit = unitList[n];
            }
        }

        return unit;
    }

    /// <summary>
    /// Counts the cannons this player owns across all lanes.
    /// </summary>
    private static int NumberOfCapturedTowers(PlayerController playerController) {
        int count = 0;
        for (int n = 0; n < Singleton<CannonManager>.instance.cannons.Length; n++) {
            if (Singleton<CannonManager>.instance.cannons[n].cannonOwner == playerController)
                count += 1;
        }

        return count;
    }

    /// <summary>
    /// True when any unit is in the given state; false for an empty list.
    /// </summary>
    private static bool CheckIfUnitState(List<UnitController> unitList, UnitState state) {
        for (int n = 0; n < unitList.Count; n++) {
            if (unitList[n].state == state)
                return true;
        }

        return false;
    }

    private static bool IsUnitsOnLanePosition(List<UnitController> unitList, LanePositionState lanePositionState) {
        for (int n = 0; n < unitList.Count; n++) {
            if (lanePositionState == AIMainTactic.LanePositionState.HasNotPassedTower && unitList[n].hasPassedCapturePoint == false)
                return true;
            else if (lanePositionState == AIMainTactic.LanePositionState.HasPassedTower && unitList[n].hasPassedCapturePoint == true)
                return true;
        }

        return false;
    }

    /// <summary>
    /// With all false, returns true as soon as one unit has T. With all true, returns true only
    /// when every unit has it, so an empty list gives true.
    /// </summary>
    private static bool HasCondition<T>(List<UnitController> unitList, bool all = false) where T : DestructibleCondition {
        int totalCount = 0;
        for (int n = 0; n < unitList.Count; n++) {
            if (unitList[n].conditions.GetCondition(typeof(T)) != null) {
                totalCount += 1;
                if (all == false)
                    return true;
            }
        }

        if (all)
            return totalCount == unitList.Count;

        return false;
    }

    public static bool IsMistaken(PlayerController playerController) {
        // Refills only when empty. ratio is the profile's mistakeRatio interpolated by the calling
        // player's difficulty, and slot n is true when n/10 < ratio. Ratio 0.25 gives 3 trues (0,
        // 0.1, 0.2); the defaults (0.4, 0) give 4 at difficulty 0 and none at 1. After the
        // shuffle, the 10 plays that use up the pool make exactly that many mistakes.
        if (mistakePool.Count == 0) {
            int poolSize = 10;
            float ratio = Mathf.Lerp(playerController.aiController.aiProfile.mistakeRatio.x, playerController.aiController.aiProfile.mistakeRatio.y, playerController.aiController.difficulty);

            for (int n = 0; n < poolSize; n++) {
                mistakePool.Add(((float)n / (float)poolSize) < ratio);
            }

            FFTools.ShuffleList<bool>(mistakePool);
        }

        return mistakePool[0];
    }

    /// <summary>
    /// Counts active ancient units that belong to the given player's opponent, on any lane.
    /// </summary>
    private static int NumberOfAncients(PlayerController aiPlayerController) {
        int count = 0;
        for (int n = 0; n < Singleton<UnitManager>.instance.allActiveUnits.Count; n++) {
            if (InterfaceStaticData.GetUnitData(Singleton<UnitManager>.instance.allActiveUnits[n].unitID).ancient && Singleton<UnitManager>.instance.allActiveUnits[n].player == aiPlayerController.opponent) {
                count++;
            }
        }

        return count;
    }
}
