/*
 * Keeps the list of live units and is the single place where units are created, removed, looked up
 * and stepped each frame. PrepareUnits builds one template unit for the local player and one for
 * the remote player, each with its titan's model loaded from an asset bundle, and hands them to
 * two pools. AddUnit draws units from those pools, and RemoveUnit takes them out again. Update and
 * FixedUpdate then drive every unit through its Manual* calls. Network IDs are bytes, so at most
 * 255 units can be live at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;

public class UnitManager : Singleton<UnitManager>
{
    public delegate void EventHandler(UnitController unitController);

    /// <summary>
    /// OnUnitSpawn is raised by AddUnit after the unit's Init has run. OnUnitDeath is raised by
    /// RemoveUnit after the unit has left allActiveUnits and had Remove called, whether or not it
    /// died.
    /// </summary>
    public event EventHandler OnUnitSpawn;
    public event EventHandler OnUnitDeath;

    /// <summary>
    /// High-water mark of allActiveUnits.Count since Awake; it only ever grows.
    /// </summary>
    int MaxUnitCount;

    public UnitController unitPrefab;
    /// <summary>
    /// Supplies units for the local player; remotePool below supplies units for every other
    /// playerID.
    /// </summary>
    [SerializeField]
    GameObjectPoolController localPool;
    [SerializeField]
    GameObjectPoolController remotePool;
    /// <summary>
    /// Becomes true only at the end of PrepareUnits, once both pools report they are initialized.
    /// </summary>
    public bool isInited;
    public AbilityManager abilityManager { get; private set; }
    /// <summary>
    /// Holds the ID most recently passed to AddUnit; GetNextUnitNetworkID starts its search one
    /// above this value.
    /// </summary>
    public byte currentUnitNetworkID { get; private set; }
    public List<UnitController> allActiveUnits { get; private set; }
    /// <summary>
    /// Layer index resolved in Awake; GetUnitsInRange turns it into a mask with 1 &lt;&lt;
    /// unitLayerInt.
    /// </summary>
    int unitLayerInt;

    void OnEnable()
    {
        // Pairs with the unsubscribe in OnGameEnded, so the handler runs once for each time the
        // component is enabled.
        Singleton<TitanConnector>.instance.OnGameEnded += OnGameEnded;
    }

    public void OnGameEnded()
    {
        RemoveAllUnits();
        Singleton<TitanConnector>.instance.OnGameEnded -= OnGameEnded;
    }

    void RemoveAllUnits()
    {
        int winnerID = PlayerManager.GetWinnerID();

        // Every unit gets Remove(true), whatever its owner. The list is cleared in one go after
        // the loop rather than shrunk inside it, so forward iteration stays valid, and OnUnitDeath
        // is not raised for these units.
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            if (allActiveUnits[i].playerID != winnerID)
            {
                allActiveUnits[i].Remove(true);
            }
            else
            {
                allActiveUnits[i].Remove(true);
            }
        }
        allActiveUnits.Clear();
    }

    public void Init()
    {
        // Returns at once; the pools become usable only when isInited turns true several frames
        // later.
        StartCoroutine(PrepareUnits(PlayerManager.GetLocalPlayer(), PlayerManager.GetRemotePlayer()));
    }

    /// <summary>
    /// Does the same thing twice, first for the local player and then for the remote player. It
    /// instantiates a template, parents the titan's unit model under the template's
    /// UnitModelController, locates the model infos and initializes the matching pool.
    /// </summary>
    public IEnumerator PrepareUnits(PlayerController localPlayer, PlayerController remotePlayer)
    {
        UnitController templateUnit = Instantiate(unitPrefab, transform.position, Quaternion.identity) as UnitController;
        
        UnitController templateUnitRemote = Instantiate(unitPrefab, transform.position, Quaternion.identity) as UnitController;
        templateUnit.transform.parent = transform;
        templateUnitRemote.transform.parent = transform;
        templateUnit.name = "LocalUnit";
        templateUnitRemote.name = "RemoteUnit";
        //load the correct animations
        string titanName = localPlayer.titanData.referenceName;

        // For a referenceName of "Abc" this loads asset "abc_units" from bundle "abcpack".
        string assetName = titanName.ToLower() + "_units";
        
        var request = UnityAssetBundleManager.instance.LoadAssetAsync(titanName.ToLower() + "pack", assetName, typeof(GameObject));
        if (request != null) yield return StartCoroutine(request);
        // When no request is returned, modelParent stays null and the template goes to the pool
        // without a loaded model.
        GameObject modelParent = request != null ? (GameObject)Instantiate(request.GetAsset<GameObject>()) : null;
        
        if (modelParent != null)
        {
            modelParent.transform.parent = templateUnit.GetComponentInChildren<UnitModelController>().transform;
            modelParent.transform.localScale = Vector3.one;
            modelParent.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        
        // Lets one frame pass after parenting the model before LocateModelInfos runs on the
        // template.
        yield return null;
        templateUnit.modelController.LocateModelInfos();

        localPool.Init(templateUnit, true);


        titanName = remotePlayer.titanData.referenceName;
        assetName = titanName.ToLower() + "_units";

        request = UnityAssetBundleManager.instance.LoadAssetAsync(titanName.ToLower() + "pack", assetName, typeof(GameObject));
        if (request != null) yield return StartCoroutine(request);
        modelParent = request != null ? (GameObject)Instantiate(request.GetAsset<GameObject>()) : null;
        
        if (modelParent != null)
        {
            modelParent.transform.parent = templateUnitRemote.GetComponentInChildren<UnitModelController>().transform;
            modelParent.transform.localScale = Vector3.one;
            modelParent.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        yield return null;
        templateUnitRemote.modelController.LocateModelInfos();
        remotePool.Init(templateUnitRemote, true);

        yield return null;
        // Pool initialization can finish in a later frame, so isInited waits for both pools.
        while(!remotePool.isInitialized || !localPool.isInitialized)
            yield return null;
        isInited = true;
    }

    public int GetMaxUnitCount()
    {
        return MaxUnitCount;
    }

    /// <summary>
    /// Searches upward from the last used ID and skips any in use. Byte arithmetic wraps, so after
    /// 255 comes 0, which IsUnitNetworkIDInUse rejects, giving 1. With 255 or more units live there
    /// is no free ID, and 0 is returned instead.
    /// </summary>
    public byte GetNextUnitNetworkID()
    {
        if (allActiveUnits.Count >= 255) return 0;
        byte newNetworkID = (byte)(currentUnitNetworkID + 1);
        while (IsUnitNetworkIDInUse(newNetworkID))
        {
            newNetworkID++;
        }
        return newNetworkID;
    }

    /// <summary>
    /// Returns null without touching the pools when 255 units are already live. Otherwise it takes
    /// a pooled unit, records it, initializes it with a start time delayed by the configured spawn
    /// time, and raises OnUnitSpawn.
    /// </summary>
    public UnitController AddUnit(byte unitNetworkID, byte playerID, int unitID, int laneID, double activationTime, float laneT, object[] customParams)
    {
        if (allActiveUnits.Count >= 255) return null;
        UnitController unit = null;
        // Units owned by the local player come from localPool; every other playerID uses
        // remotePool.
        if (PlayerManager.GetLocalPlayer().playerID == playerID)
        {
            unit = (UnitController)localPool.GetPoolable();
        }
        else
        {
            unit = (UnitController)remotePool.GetPoolable();
        }
        allActiveUnits.Add(unit);
        if (allActiveUnits.Count > MaxUnitCount)
        {
            MaxUnitCount = allActiveUnits.Count;
        }
        // For example, an activationTime of 10.0 and a unitSpawnTime of 1.5 give an Init time of
        // 11.5 as a float.
        unit.Init(unitNetworkID, playerID, unitID, laneID, (float)activationTime + InterfaceStaticData.gameSettings.unitSpawnTime, laneT, customParams);
        if (OnUnitSpawn != null) OnUnitSpawn(unit);
        // Stores the caller's ID rather than an incremented counter, so the next allocation
        // continues from the unit added most recently.
        currentUnitNetworkID = unitNetworkID;
        return unit;
    }

    public void RemoveUnit(byte unitNetworkID, bool hasDied)
    {
        // Walks backwards so RemoveAt(i) never shifts an entry that has not been checked yet.
        // Every entry with a matching ID is removed, not just the first.
        for (int i = allActiveUnits.Count-1 ; i >= 0 ; i--)
        {
            if (allActiveUnits[i].networkID == unitNetworkID)
            {
                UnitController unit = allActiveUnits[i];

                // Only the server sends the death notice, and only when the unit died. The dying
                // unit is still in the list at this point, so it is notified of its own death too.
                if (PlayerManager.isServer && hasDied)
                {
                    //tell all the units that this unit has died
                    for (int j = 0 ; j < allActiveUnits.Count ; j++)
                    {
                        allActiveUnits[j].serverController.OnOtherUnitDeath(unit);
                    }
                }

                // The unit leaves the list before Remove and the event run, so handlers no longer
                // find it through GetUnit.
                allActiveUnits.RemoveAt(i);
                unit.Remove(hasDied);
                if (OnUnitDeath != null) OnUnitDeath(unit);
            }
        }
    }

    public UnitController GetUnit(byte unitNetworkID)
    {
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            if (allActiveUnits[i].networkID == unitNetworkID)
            {
                return allActiveUnits[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new list of units the requesting player may target in the given lane. It filters on
    /// the active and dying flags, player and lane targeting, underground state and, for AI
    /// players, sheltering and lane progress.
    /// </summary>
    public List<UnitController> GetUnits(int requestPlayerID, PlayerTargetType playerTargetType, int laneID, bool onlyActive = false, bool includeDying = false, LaneTargetType laneTargetType = LaneTargetType.Targeted)
    {
        List<UnitController> units = new List<UnitController>();
        PlayerController requestPlayerController = PlayerManager.GetPlayer(requestPlayerID);
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            if (onlyActive && !allActiveUnits[i].isActive) continue;
            if (!includeDying && allActiveUnits[i].isDying) continue;
            if (CoreGameTools.IsTargetPlayer(requestPlayerController.playerID, allActiveUnits[i].playerID, playerTargetType) && 
                CoreGameTools.IsLaneTarget(allActiveUnits[i].lane, LaneManager.instance.GetLane(laneID), laneTargetType))
            {
                //handle friendly underground units
                if (allActiveUnits[i].playerID != requestPlayerID && allActiveUnits[i].behaviourController.isUnderground) continue;
                
                if (requestPlayerController.isAI)
                {
                    // An AI requester ignores sheltered units and units whose laneT is below its
                    // profile's ignoreLaneTBelow threshold.
                    if (!allActiveUnits[i].isSheltered && allActiveUnits[i].laneT >= requestPlayerController.aiController.aiProfile.ignoreLaneTBelow)
                    {
                        units.Add(allActiveUnits[i]);
                    }
                }
                else
                {
                    units.Add(allActiveUnits[i]);
                }
            }
        }
        return units;
    }

    /// <summary>
    /// The result follows the order of allActiveUnits, not the order of the ID array. An ID
    /// repeated in the array adds the same unit once per repeat.
    /// </summary>
    public List<UnitController> GetUnits(byte[] unitNetworkIDs)
    {
        List<UnitController> units = new List<UnitController>();
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            for (int j = 0 ; j < unitNetworkIDs.Length ; j++)
            {
                if (allActiveUnits[i].networkID == unitNetworkIDs[j])
                {
                    units.Add(allActiveUnits[i]);
                }
            }
        }
        return units;
    }

    public List<UnitController> GetUnitsInRange(Vector3 origin, float range, int requesterPlayerID, PlayerTargetType playerTarget)
    {
        List<UnitController> units = new List<UnitController>();
        // Only colliders on the unit layer are tested. Below, a collider counts only if it is a
        // Body collider owned by a UnitController of a player the requester may target.
        Collider[] cols = Physics.OverlapSphere(origin, range, 1 << unitLayerInt);
        for (int i = 0 ; i < cols.Length ; i++)
        {
            DestructibleColliderController dcc = cols[i].GetComponent<DestructibleColliderController>();
            if (dcc != null && dcc.owner is UnitController && CoreGameTools.IsTargetPlayer(requesterPlayerID, ((UnitController)dcc.owner).playerID, playerTarget) && dcc.GetColliderType == DestructibleColliderType.Body)
            {
                units.Add((UnitController)dcc.owner);
            }
        }
        return units;
    }
    
    /// <summary>
    /// Stops at the first live unit whose conditions report an aura of this stat for the target.
    /// </summary>
    public bool HasStatAura(IDestructibleController target, DestructibleStatType statType)
    {
        //stat aura conditions

        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            if (allActiveUnits[i].conditions.HasStatAura(target, statType))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts from a multiplier of 1 and adds each unit's contribution, returning as soon as the
    /// total differs from 1. If the first unit adds 0 and the second adds 0.2, the result is 1.2
    /// and no later unit is asked. With no contribution at all, the result is 1.
    /// </summary>
    public float GetAuraAmount(IDestructibleController target, DestructibleStatType statType)
    {
        //stat aura conditions
        float auraAmount = 1;
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            auraAmount += allActiveUnits[i].conditions.GetAuraAmount(target, statType);
            if (auraAmount != 1)
            {
                return auraAmount;
            }
        }
        return auraAmount;
    }

    /// <summary>
    /// Gathers every condition on any live unit whose runtime type is exactly T (subclasses do not
    /// match) and whose aura reaches the target's player and lane.
    /// </summary>
    public List<T> GetAuraConditions<T>(IDestructibleController target) where T : DestructibleCondition
    {
        List<T> conditions = new List<T>();
        System.Type conditionType = typeof(T);
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            UnitController source = allActiveUnits[i];
            List<DestructibleCondition> activeConditions = source.conditions.GetAllConditions();
            for (int j = 0; j < activeConditions.Count; j++)
            {
                DestructibleCondition cond = activeConditions[j];
                if (activeConditions[j].GetType() == conditionType && 
                    CoreGameTools.IsTargetPlayer(target, source, cond.aura) && 
                    CoreGameTools.IsLaneTarget(target.laneID, source.laneID, cond.auraLane))
                {
                    // A condition flagged ignoreSelf is left out when the target is the unit
                    // carrying it.
                    if (target != source || !cond.ignoreSelf)
                    {
                        conditions.Add((T)cond);
                    }
                }
            }
        }
        return conditions;
    }

    /// <summary>
    /// Same selection as the generic overload, with the type given at runtime and the list typed to
    /// the base class.
    /// </summary>
    public List<DestructibleCondition> GetAuraConditions(System.Type conditionType, IDestructibleController target)
    {
        List<DestructibleCondition> conditions = new List<DestructibleCondition>();
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            UnitController source = allActiveUnits[i];
            List<DestructibleCondition> activeConditions = source.conditions.GetAllConditions();
            for (int j = 0; j < activeConditions.Count; j++)
            {
                DestructibleCondition cond = activeConditions[j];
                if (activeConditions[j].GetType() == conditionType && 
                    CoreGameTools.IsTargetPlayer(target, source, cond.aura) && 
                    CoreGameTools.IsLaneTarget(target.laneID, source.laneID, cond.auraLane))
                {
                    if (target != source || !cond.ignoreSelf)
                    {
                        conditions.Add(cond);
                    }
                }
            }
        }
        return conditions;
    }

    /// <summary>
    /// Creates allActiveUnits, which every other member here reads without a null check, so the
    /// rest of this class depends on Awake having run.
    /// </summary>
    void Awake()
    {
        abilityManager = GetComponent<AbilityManager>();
        allActiveUnits = new List<UnitController>();
        MaxUnitCount = 0;
        unitLayerInt = LayerMask.NameToLayer("DestructibleUnit");
    }
    
    /// <summary>
    /// Only yields one frame and does nothing else.
    /// </summary>
    public IEnumerator CoInit ()
    {
        yield return null;
    }
    
    void Update()
    {
        // Units are updated in list order; units added or removed by an earlier unit during this
        // pass change which indexes later ones reach.
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            allActiveUnits[i].ManualUpdate();
        }
    }
    void FixedUpdate()
    {
        // Abilities resolve before any unit moves. All units finish ManualFixedUpdate before any
        // unit starts ManualFixedLateUpdate, so the late pass sees every unit's updated state.
        abilityManager.ResolveAbilities();
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            allActiveUnits[i].ManualFixedUpdate();
        }

        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            allActiveUnits[i].ManualFixedLateUpdate();
        }
    }
    
    bool IsUnitNetworkIDInUse(byte id)
    {
        // ID 0 is reserved and always reported as taken, which keeps GetNextUnitNetworkID from
        // handing it out when the byte wraps.
        if (id == 0) return true;
        for (int i = 0 ; i < allActiveUnits.Count ; i++)
        {
            if (allActiveUnits[i].networkID == id)
            {
                return true;
            }
        }
        return false;
    }


}
