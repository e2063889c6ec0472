using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cannon in the middle of a lane. A unit that stops at it captures it: the master adds up the
/// capture work (the cannon's health, plus the capturing side's capture-time skill) at the capture
/// speed of the lane's capture speed conditions, and hands the cannon over. An owned cannon fires
/// at the other village on its attack speed; the shot lands a moment later, when the master takes
/// the cannon's damage off that village's health.
/// </summary>
public class CannonController : MonoBehaviour, IDestructibleController
{
    public const float FlightTime = 1f;

    public byte networkID { get; private set; }
    public int laneID { get; private set; }
    public int unitID { get { return -1; } }
    public LaneController lane { get; private set; }
    public DestructibleStats stats { get; private set; }
    public PlayerController cannonOwner { get; private set; }
    public UnitController capturingUnit { get; private set; }
    public float captureProgress { get; private set; }

    private double nextAttackTime;
    private readonly List<Shot> shots = new List<Shot>();

    private class Shot
    {
        public PlayerController attacker;
        public byte targetPlayerID;
        public double impactTime;
    }

    private double now { get { return NetworkSingleTon<TimeManager>.instance.networkTime; } }

    public void Init(byte networkID, LaneController lane)
    {
        this.networkID = networkID;
        this.lane = lane;
        laneID = lane.laneID;
        stats = new CannonStatsController();
        stats.Init(this);
        transform.position = lane.GetLanePosition(lane.maxDistance * 0.5f, true);
    }

    public Transform GetTransform()
    {
        return transform;
    }

    public void StartCapturing(UnitController unit, double beginCaptureTime)
    {
        capturingUnit = unit;
        captureProgress = Mathf.Max(0f, (float)(now - beginCaptureTime));
        InGameEvents.StartCaptureTower(unit.player.isLocalPlayer);
    }

    public void SetOwner(PlayerController player, bool isSpell)
    {
        int capturedBy = !isSpell && capturingUnit != null ? capturingUnit.unitID : -1;
        cannonOwner = player;
        capturingUnit = null;
        captureProgress = 0f;
        shots.Clear();
        nextAttackTime = now + AttackInterval();
        if (player != null)
            InGameEvents.CaptureCannon(player.isLocalPlayer, capturedBy);
        if (PlayerManager.isServer)
            Singleton<CannonManager>.instance.CheckOvercharge();
    }

    public void ShowAttack(byte targetPlayerID, double attackTime, double impactTime)
    {
        shots.Add(new Shot { attacker = cannonOwner, targetPlayerID = targetPlayerID, impactTime = impactTime });
    }

    public void ClearOwner()
    {
        cannonOwner = null;
        shots.Clear();
        if (PlayerManager.isServer)
            Singleton<CannonManager>.instance.CheckOvercharge();
    }

    /// <summary>
    /// Back to no side, with any capture under way lost.
    /// </summary>
    public void NeutralizeCannon()
    {
        capturingUnit = null;
        captureProgress = 0f;
        ClearOwner();
    }

    void Update()
    {
        for (int i = shots.Count - 1; i >= 0; i--)
        {
            if (shots[i].impactTime > now)
                continue;
            Shot shot = shots[i];
            shots.RemoveAt(i);
            int damage = (int)stats.GetStatValue(DestructibleStatType.Damage);
            if (shot.attacker != null)
                InGameEvents.CannonAttack(shot.attacker.isLocalPlayer, damage);
            if (PlayerManager.isServer)
                NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(shot.targetPlayerID, -damage, PlayerStatType.Health, laneID, true);
        }

        if (capturingUnit != null && (capturingUnit.isInPool || !capturingUnit.isActive || capturingUnit.isDying
            || capturingUnit.state != UnitState.Capturing || capturingUnit.laneID != laneID || capturingUnit.player == cannonOwner))
        {
            capturingUnit = null;
            captureProgress = 0f;
        }
        if (!PlayerManager.isServer)
            return;

        if (capturingUnit != null)
        {
            captureProgress += GetCaptureSpeed(capturingUnit.player) * Time.deltaTime;
            float work = stats.GetStatValue(DestructibleStatType.Health)
                + capturingUnit.player.skillPointManager.GetDefaultModifier(SPDefaultModifierData.SPModifierType.UnitCaptureTime);
            if (captureProgress >= Mathf.Max(0.1f, work))
            {
                NetworkSingleTon<CannonNetworkController>.instance.SetOwner(networkID, capturingUnit.playerID, false);
            }
        }

        if (cannonOwner != null && now >= nextAttackTime && !Singleton<GameSceneController>.instance.isGameEnded)
        {
            nextAttackTime = now + AttackInterval();
            NetworkSingleTon<CannonNetworkController>.instance.AttackVillage(networkID, cannonOwner.opponent.playerID, now, now + FlightTime);
        }
    }

    /// <summary>
    /// 1, changed by each capture speed condition on the lane that its caster aims at this side.
    /// </summary>
    public float GetCaptureSpeed(PlayerController capturer)
    {
        float speed = 1f;
        List<DestructibleCaptureSpeedCondition> conditions = lane.conditionController.GetConditions<DestructibleCaptureSpeedCondition>();
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].sender == null || CoreGameTools.IsTargetPlayer(conditions[i].sender.playerID, capturer.playerID, conditions[i].aura))
                speed = conditions[i].ModifyCaptureSpeed(speed);
        }
        return speed;
    }

    double AttackInterval()
    {
        float attackSpeed = stats.GetStatValue(DestructibleStatType.AttackSpeed);
        return attackSpeed > 0f ? 1.0 / attackSpeed : double.MaxValue;
    }
}
