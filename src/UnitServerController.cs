using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The master's half of a unit: from the targets its colliders found it decides to attack (a
/// melee hit or a projectile, on the unit's attack speed), to capture the lane's cannon, to walk
/// or to stand, to enter the other village, and when a dying unit is removed; it fires the
/// unit's ability triggers. Everything goes to the peers through UnitNetworkController.
/// </summary>
public class UnitServerController : MonoBehaviour
{
    private UnitController unit;
    private double nextAttackTime;
    private double impactTime;
    private UnitController impactTarget;
    private bool attackPending;
    private bool skipAttack;
    private bool isLeaving;
    private bool removalSent;

    private UnitNetworkController network { get { return NetworkSingleTon<UnitNetworkController>.instance; } }
    private double now { get { return NetworkSingleTon<TimeManager>.instance.networkTime; } }

    public void Init(UnitController unit)
    {
        this.unit = unit;
        nextAttackTime = 0;
        attackPending = false;
        impactTarget = null;
        skipAttack = false;
        isLeaving = false;
        removalSent = false;
    }

    public void SkipAttack()
    {
        skipAttack = true;
    }

    /// <summary>
    /// Timed abilities, then the abilities the last triggers queued, with the unit's targets.
    /// </summary>
    public void ManualFixedUpdate()
    {
        if (!unit.isActive)
            return;
        if (!unit.isDying)
            unit.abilityController.serverController.ManualUpdate();
        unit.abilityController.serverController.ResolveQueuedAbilities();
    }

    public void ManualFixedLateUpdate()
    {
        if (isLeaving)
            return;
        if (unit.isDying)
        {
            if (!removalSent && now >= unit.removalTime)
            {
                removalSent = true;
                network.RemoveUnit(unit.networkID, true);
            }
            return;
        }

        if (attackPending && now >= impactTime)
        {
            attackPending = false;
            if (skipAttack)
                skipAttack = false;
            else if (unit.CanAttack())
                Hit(impactTarget);
        }

        UnitController target = unit.CanAttack() ? unit.GetAttackTarget() : null;
        if (target != null)
        {
            if (unit.state != UnitState.Attack)
            {
                LeaveState();
                network.ChangeState(unit.networkID, UnitState.Attack, unit.laneT);
                unit.abilityController.Trigger(UnitAbility.TriggerType.OnEnterCombat);
            }
            float attackSpeed = unit.stats.GetStatValue(DestructibleStatType.AttackSpeed);
            if (!attackPending && attackSpeed > 0f && now >= nextAttackTime)
            {
                double interval = 1.0 / attackSpeed;
                impactTime = now + Mathf.Min(InterfaceStaticData.GetUnitData(unit.unitID).attackImpactDelay, (float)interval);
                impactTarget = target;
                attackPending = true;
                nextAttackTime = now + interval;
                network.StartAttack(unit.networkID, impactTime, new byte[] { target.networkID });
                unit.abilityController.Trigger(UnitAbility.TriggerType.OnBeginAttack);
            }
            return;
        }
        if (attackPending)
            return;

        if (unit.laneT >= unit.lane.maxDistance)
        {
            isLeaving = true;
            network.ReachVillage(unit.networkID);
            network.RemoveUnit(unit.networkID, false);
            return;
        }

        if (unit.NeedsCapture() && unit.laneT >= unit.capturePoint)
        {
            if (unit.state != UnitState.Capturing)
            {
                LeaveState();
                network.ChangeState(unit.networkID, UnitState.Capturing, unit.laneT);
                unit.abilityController.Trigger(UnitAbility.TriggerType.OnEnterTowerZone);
            }
            // One unit of a side captures; the others wait beside it.
            CannonController cannon = unit.GetCannon();
            UnitController capturer = cannon.capturingUnit;
            if (capturer == null || capturer.isInPool || capturer.isDying || capturer.playerID != unit.playerID || capturer.state != UnitState.Capturing)
                NetworkSingleTon<CannonNetworkController>.instance.StartCapturing(cannon.networkID, unit.networkID, now);
            return;
        }

        UnitState next = unit.CanMove() && unit.stats.GetStatValue(DestructibleStatType.MovementSpeed) > 0f ? UnitState.Move : UnitState.Idle;
        if (unit.state != next)
        {
            LeaveState();
            network.ChangeState(unit.networkID, next, unit.laneT);
        }
    }

    /// <summary>
    /// The triggers of leaving combat or the cannon's zone.
    /// </summary>
    void LeaveState()
    {
        if (unit.state == UnitState.Attack)
            unit.abilityController.Trigger(UnitAbility.TriggerType.OnExitCombat);
        else if (unit.state == UnitState.Capturing)
            unit.abilityController.Trigger(UnitAbility.TriggerType.OnLeaveTowerZone);
    }

    /// <summary>
    /// A melee hit takes the damage at once; a unit with a projectile fires it, and the projectile
    /// does the damage when it arrives.
    /// </summary>
    void Hit(UnitController target)
    {
        if (target == null || target.isInPool || !target.isActive || target.isDying)
            return;
        ProjectileType projectile = unit.behaviourController.projectileType;
        if (projectile != ProjectileType.Normal)
        {
            NetworkSingleTon<ProjectileNetworkController>.instance.InitProjectile(unit.networkID, target.networkID, (byte)projectile);
            return;
        }
        network.ChangeHealth(unit.networkID, target.networkID, -(int)unit.stats.GetStatValue(DestructibleStatType.Damage));
    }

    /// <summary>
    /// Called for every health change of the unit: the damage triggers of the unit, its attacker
    /// and the units around it, and death at 0.
    /// </summary>
    public void OnHealthChange(UnitController sender, int amount, bool killed)
    {
        unit.abilityController.serverController.OnHealthChange();
        if (amount < 0)
        {
            unit.abilityController.Trigger(UnitAbility.TriggerType.OnTakeDamage);
            if (sender != null && sender.isActive)
                sender.abilityController.Trigger(UnitAbility.TriggerType.OnDealDamage);
            List<UnitController> units = Singleton<UnitManager>.instance.allActiveUnits;
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i] == unit || !units[i].isActive || units[i].laneID != unit.laneID)
                    continue;
                units[i].abilityController.Trigger(units[i].playerID == unit.playerID ? UnitAbility.TriggerType.OnFriendlyTakeDamage : UnitAbility.TriggerType.OnEnemyTakeDamage);
            }
        }
        if (killed)
        {
            network.SetDying(unit.networkID, true, now + UnitController.DeathDuration);
            unit.abilityController.Trigger(UnitAbility.TriggerType.OnDeath);
            if (sender != null && sender.isActive)
                sender.abilityController.Trigger(UnitAbility.TriggerType.OnKill);
        }
    }

    public void OnOtherUnitDeath(UnitController deadUnit)
    {
        if (deadUnit == unit || !unit.isActive)
            return;
        unit.abilityController.Trigger(UnitAbility.TriggerType.OnUnitDeath);
        unit.abilityController.Trigger(deadUnit.playerID == unit.playerID ? UnitAbility.TriggerType.OnFriendlyUnitDeath : UnitAbility.TriggerType.OnEnemyUnitDeath);
    }
}
