/*
 * Broadcasts unit changes to every client over Photon RPCs and applies them on arrival through
 * UnitManager. Each public method sends an RPC to PhotonTargets.All, so the sender runs the
 * handler too. Each Remote* method finds the unit by its byte network ID and applies the change.
 * Spawning is server-driven: a queued unit is added only by the server, which picks the new ID
 * before broadcasting the add.
 */
using UnityEngine;

public class UnitNetworkController : NetworkSingleTon<UnitNetworkController>
{
    /// <summary>
    /// Taken from the same GameObject in Awake; some handlers below use
    /// Singleton&lt;UnitManager&gt;.instance instead.
    /// </summary>
    UnitManager unitManager;
    void Awake()
    {
        unitManager = GetComponent<UnitManager>();
    }

    public void QueueUnit(int playerID, int orbID, int laneID, double activationTime)
    {
        // RPCs are called by method name as a string, so renaming a [PunRPC] method without
        // updating its string breaks the call.
        RPC("RemoteQueueUnit", PhotonTargets.All, playerID, orbID, laneID, activationTime);
    }

    [PunRPC]
    void RemoteQueueUnit(int playerID, int orbID, int laneID, double activationTime)
    {
        // Every client shows the anticipation effect, but the branch below means only the server
        // goes on to spawn the unit.
        Singleton<SceneryController>.instance.ShowSpawnAnticipationEffect(laneID, PlayerManager.GetPlayer(playerID).isLocalPlayer);
        if (PlayerManager.isServer)
        {
            // On the server this broadcasts a second RPC, RemoteAddUnit, so every client adds the
            // unit with the same server-chosen ID.
            AddUnit(playerID, orbID, laneID, activationTime);
        }
    }

    /// <summary>
    /// Broadcasts the unit's lane position and speed by network ID.
    /// </summary>
    public void MoveUnit(byte networkID, float laneT, float speed)
    {
        RPC("RemoteMoveUnit", PhotonTargets.All, networkID, laneT, speed);
    }
    
    [PunRPC]
    void RemoteMoveUnit(byte networkID, float laneT, float speed)
    {
        UnitController unit = unitManager.GetUnit(networkID);
        unit.MoveUnit(laneT, speed);
    }

    /// <summary>
    /// The network ID is allocated on the calling machine before the RPC goes out, so all receivers
    /// use the same ID. playerID is cast to byte to match RemoteAddUnit's parameter.
    /// </summary>
    public void AddUnit(int playerID, int unitID, int laneID, double activationTime, float laneT = 0, params object[] customParams)
    {
        RPC("RemoteAddUnit", PhotonTargets.All, Singleton<UnitManager>.instance.GetNextUnitNetworkID(), (byte)playerID, unitID, laneID, activationTime, laneT, customParams);
    }

    [PunRPC]
    public void RemoteAddUnit(byte unitNetworkID, byte playerID, int minionID, int laneID, double spawnTime, float laneT, object[] customParams)
    {
        // The unit returned by UnitManager is dropped here; if the manager is full, nothing is
        // added on this client.
        unitManager.AddUnit(unitNetworkID, playerID, minionID, laneID, spawnTime, laneT, customParams);
    }

    public void RemoveUnit(byte networkID, bool hasDied = false)
    {
        // Sent to all clients, including this one; hasDied defaults to false.
        RPC("RemoteRemoveMinion", PhotonTargets.All, networkID, hasDied);
    }

    [PunRPC]
    public void RemoteRemoveMinion(byte networkID, bool hasDied)
    {
        unitManager.RemoveUnit(networkID, hasDied);
    }

    /// <summary>
    /// The collider type travels as a byte and is cast back to DestructibleColliderType in the
    /// handler.
    /// </summary>
    public void AddOrRemoveTargetUnit(byte unitNetworkID, byte targetID, DestructibleColliderType colliderType, bool add)
    {
        RPC("RemoteAddOrRemoveTargetUnit", PhotonTargets.All, unitNetworkID, targetID, (byte)colliderType, add);
    }

    [PunRPC]
    public void RemoteAddOrRemoveTargetUnit(byte unitNetworkID, byte targetNetworkID, byte colliderType, bool add)
    {
        UnitController unit = Singleton<UnitManager>.instance.GetUnit(unitNetworkID);
        UnitController target = Singleton<UnitManager>.instance.GetUnit(targetNetworkID);
        // If either ID no longer maps to a live unit, the change is dropped silently.
        if (unit == null || target == null) return;
        if (add)
        {
            // Adding does not check for an existing identical entry, so repeated adds create
            // duplicates.
            unit.targets.Add(new UnitTarget(target, (DestructibleColliderType)colliderType));
        }
        else
        {
            // Walks backwards and removes every entry matching both the target and the collider
            // type, so duplicates are cleared together.
            for (int i = unit.targets.Count-1; i >= 0; i--)
            {
                if (unit.targets[i].unitController == target && unit.targets[i].colliderType == (DestructibleColliderType)colliderType)
                {
                    unit.targets.RemoveAt(i);
                }
            }
        }
    }

    public void ChangeState(byte unitNetworkID, UnitState unitState, float pathDistance)
    {
        // The UnitState is sent as a byte; the handler casts it back before passing the path
        // distance along.
        RPC("RemoteChangeState", PhotonTargets.All, unitNetworkID, (byte)unitState, pathDistance);
    }

    [PunRPC]
    public void RemoteChangeState(byte unitNetworkID, byte unitStateByte, float pathDistance)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.ChangeState((UnitState)unitStateByte, pathDistance);
        }
    }

    public void StartAttack(byte unitNetworkID, double attackStartTime, byte[] unitTargetIDs)
    {
        // The attack's targets are sent as an array of network IDs that the unit resolves on each
        // client.
        RPC("RemoteStartAttack", PhotonTargets.All, unitNetworkID, attackStartTime, unitTargetIDs);
    }

    [PunRPC]
    public void RemoteStartAttack(byte unitNetworkID, double attackStartTime, byte[] unitTargetIDs)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.StartAttack(attackStartTime, unitTargetIDs);
        }
    }

    public void ChangeHealth(byte senderNetworkID, byte targetNetworkID, int amount)
    {
        RPC("RemoteChangeHealth", PhotonTargets.All, senderNetworkID, targetNetworkID, amount);
    }

    [PunRPC]
    public void RemoteChangeHealth(byte senderNetworkID, byte targetNetworkID, int amount)
    {
        // The sender may no longer exist and can be passed on as null; only a missing target drops
        // the health change.
        UnitController sender = Singleton<UnitManager>.instance.GetUnit(senderNetworkID);
        UnitController target = Singleton<UnitManager>.instance.GetUnit(targetNetworkID);
        if (target != null)
        {
            target.ChangeHealth(sender, amount);
        }
    }

    public void SetPlayer(byte networkID, byte playerID)
    {
        // The new owner travels as a byte playerID and is resolved through PlayerManager on each
        // client.
        RPC("RemoteSetPlayer", PhotonTargets.All, networkID, playerID);
    }

    [PunRPC]
    void RemoteSetPlayer(byte networkID, byte playerID)
    {
        UnitController unit = unitManager.GetUnit(networkID);
        if (unit != null)
        {
            unit.SetPlayer(PlayerManager.GetPlayer(playerID));
        }
    }

    public void SetLane(byte networkID, int laneID, float laneT)
    {
        // The lane travels as an int ID and is resolved through LaneManager on each client before
        // the unit's lane and laneT are set.
        RPC("RemoteSetLane", PhotonTargets.All, networkID, laneID, laneT);
    }

    [PunRPC]
    void RemoteSetLane(byte networkID, int laneID, float laneT)
    {
        UnitController unit = Singleton<UnitManager>.instance.GetUnit(networkID);
        if (unit != null)
        {
            unit.SetLane(LaneManager.instance.GetLane(laneID), laneT);
        }
    }

    public void ReachVillage(byte unitNetworkID)
    {
        // Broadcasts that the unit reached the village; clients where the unit no longer exists
        // ignore it.
        RPC("RemoteReachVillage", PhotonTargets.All, unitNetworkID);
    }

    [PunRPC]
    public void RemoteReachVillage(byte unitNetworkID)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.ReachVillage();
        }
    }

    public void SetDying(byte unitNetworkID, bool isDying, double removalTime)
    {
        // The dying flag and removal time are applied on every client that still knows the unit.
        RPC("RemoteSetDying", PhotonTargets.All, unitNetworkID, isDying, removalTime);
    }

    [PunRPC]
    void RemoteSetDying(byte unitNetworkID, bool isDying, double removalTime)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.SetIsDying(isDying, removalTime);
        }
    }

    public void SetIsUnderground(byte unitNetworkID, bool isUnderground)
    {
        // This and the following setters forward one behaviour flag or enum to the unit's
        // behaviour controller. Enums are narrowed to byte for sending and cast back on receipt.
        RPC("RemoteSetIsUnderground", PhotonTargets.All, unitNetworkID, isUnderground);
    }

    [PunRPC]
    void RemoteSetIsUnderground(byte unitNetworkID, bool isUnderground)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.behaviourController.SetIsUnderGround(isUnderground);
        }
    }

    public void SetMovementDisabled(byte unitNetworkID, bool movementDisabled)
    {
        RPC("RemoteSetMovementDisabled", PhotonTargets.All, unitNetworkID, movementDisabled);
    }

    [PunRPC]
    void RemoteSetMovementDisabled(byte unitNetworkID, bool movementDisabled)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.behaviourController.SetMovementDisabled(movementDisabled);
        }
    }

    public void SetBattleDisabled(byte unitNetworkID, bool battleDisabled)
    {
        RPC("RemoteSetBattleDisabled", PhotonTargets.All, unitNetworkID, battleDisabled);
    }

    [PunRPC]
    void RemoteSetBattleDisabled(byte unitNetworkID, bool battleDisabled)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.behaviourController.SetBattleDisabled(battleDisabled);
        }
    }

    public void SetAttackType(byte unitNetworkID, byte attackType)
    {
        RPC("RemoteSetAttackType", PhotonTargets.All, unitNetworkID, attackType);
    }

    [PunRPC]
    void RemoteSetAttackType(byte unitNetworkID, byte attackType)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.behaviourController.SetAttackType((UnitAttackType)attackType);
        }
    }

    public void SetIntangibleness(byte unitNetworkID, byte intangibleness)
    {
        RPC("RemoteSetIntangibleness", PhotonTargets.All, unitNetworkID, intangibleness);
    }

    [PunRPC]
    void RemoteSetIntangibleness(byte unitNetworkID, byte intangibleness)
    {
        UnitController unit = unitManager.GetUnit(unitNetworkID);
        if (unit != null)
        {
            unit.behaviourController.SetIntangibleness((UnitIntangiblenessType)intangibleness);
        }
    }

    public void QueueAbility(byte ownerNetworkID, byte abilityIndex, byte[] targets)
    {
        // The ability slot is sent as a byte index together with the network IDs of its targets.
        RPC("RemoteQueueAbility", PhotonTargets.All, ownerNetworkID, abilityIndex, targets);
    }

    [PunRPC]
    void RemoteQueueAbility(byte ownerNetworkID, byte abilityIndex, byte[] targets)
    {
        UnitController owner = Singleton<UnitManager>.instance.GetUnit(ownerNetworkID);
        if (owner != null)
        {
            // Every client queues the ability in the shared AbilityManager, which resolves queued
            // abilities at the start of UnitManager's FixedUpdate.
            Singleton<UnitManager>.instance.abilityManager.QueueAbility(owner, abilityIndex, targets);
        }
    }
}
