using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One unit on a lane, taken from its side's pool by UnitManager. Every peer applies what the
/// network says (state, attacks, health, side, lane) and walks the unit along
/// lane.GetLanePosition(laneT, isLocal) while it moves; the master's UnitServerController decides
/// (targets from the colliders, attacks, captures, reaching the village, death) and sends it
/// through UnitNetworkController. A unit appears at its spawn time; past the capture point in the
/// middle of its lane it must first take the lane's cannon (if its side does not hold it and it can
/// capture); at the end of the lane it damages the other village and leaves.
/// </summary>
public class UnitController : Poolable, IDestructibleController
{
    public const float DeathDuration = 1f;

    public byte networkID { get; private set; }
    public int playerID { get; private set; }
    public PlayerController player { get; private set; }
    public int unitID { get; private set; }
    public int laneID { get; private set; }
    public LaneController lane { get; private set; }
    public float laneT { get; set; }
    public int health { get; private set; }
    public int maxHealth { get; private set; }
    public UnitState state { get; private set; }
    public List<UnitTarget> targets { get; private set; }
    public double attackStartTime { get; private set; }
    public double spawnTime { get; private set; }
    public double removalTime { get; private set; }
    public string unitReferenceName { get; private set; }
    public bool isActive { get; private set; }
    public bool isDying { get; private set; }
    public bool hasPassedCapturePoint { get; private set; }
    public UnitController unitLinkReference { get; set; }

    /// <summary>
    /// Still inside its own village, at the lane's first unit of distance.
    /// </summary>
    public bool isSheltered { get { return laneT < 1f; } }
    public float capturePoint { get { return lane.maxDistance * 0.5f; } }

    public DestructibleConditionController conditions { get; private set; }
    public DestructibleStats stats { get; private set; }
    public UnitBehaviourController behaviourController { get; private set; }
    public UnitAbilityController abilityController { get; private set; }
    public UnitServerController serverController { get; private set; }
    public UnitAnimationController animationController { get; private set; }
    public UnitModelController modelController { get; private set; }
    public UnitVFXController vfxController { get; private set; }
    public UIUnitController uiUnitController { get; private set; }

    public event Action OnRemove;
    public event Action OnSetPlayer;
    public event Action OnLaneChange;

    private DestructibleColliderManager colliderManager;
    private UnitAnimationController defaultAnimationController;
    private Rigidbody body;
    private UIUnitNameText nameText;
    private float forcedMoveTarget;
    private float forcedMoveSpeed;
    private int colliderResetSteps;

    void Awake()
    {
        targets = new List<UnitTarget>();
        stats = new UnitStatsController();
        conditions = new DestructibleConditionController();
        conditions.OnConditionAdded += OnConditionAdded;
        conditions.OnConditionRemoved += OnConditionRemoved;
        body = GetComponent<Rigidbody>();
        behaviourController = GetComponent<UnitBehaviourController>();
        behaviourController.OnBehaviourChanged += OnBehaviourChanged;
        abilityController = GetComponent<UnitAbilityController>();
        serverController = GetComponent<UnitServerController>();
        colliderManager = GetComponent<DestructibleColliderManager>();
        colliderManager.OnColliderEvent += OnColliderEvent;
        colliderManager.ToggleColliders(false);
        modelController = GetComponentInChildren<UnitModelController>();
        defaultAnimationController = GetComponentInChildren<UnitAnimationController>();
        vfxController = GetComponentInChildren<UnitVFXController>();
    }

    public void Init(byte networkID, byte playerID, int unitID, int laneID, double spawnTime, float laneT, object[] customParams)
    {
        this.networkID = networkID;
        this.playerID = playerID;
        player = PlayerManager.GetPlayer(playerID);
        this.unitID = unitID;
        this.laneID = laneID;
        lane = LaneManager.instance.GetLane(laneID);
        this.laneT = laneT;
        this.spawnTime = spawnTime;
        UnitData unitData = InterfaceStaticData.GetUnitData(unitID);
        unitReferenceName = unitData.referenceName;
        isActive = false;
        isDying = false;
        hasPassedCapturePoint = false;
        state = UnitState.None;
        attackStartTime = 0;
        targets.Clear();
        unitLinkReference = null;
        forcedMoveSpeed = 0f;
        colliderResetSteps = 0;

        stats.Init(this);
        conditions.Init(this);
        maxHealth = (int)stats.GetStatValue(DestructibleStatType.Health, false) + player.skillPointManager.GetUnitHPModifier(unitID);
        health = maxHealth;
        behaviourController.Init(this);

        modelController.ShowModel(unitID);
        animationController = modelController.activeModel ? modelController.activeModel.GetComponent<UnitAnimationController>() : null;
        if (animationController == null)
            animationController = defaultAnimationController;
        animationController.Init(this);
        abilityController.Init(this);
        serverController.Init(this);
        // The model's attached visual (a staff, a blade, a trail) follows this unit's life.
        if (modelController.activeModel && modelController.activeModel.genericUnitVisual)
            modelController.activeModel.genericUnitVisual.Activate(this);

        colliderManager.Init(this);
        colliderManager.SetColliderSize(DestructibleColliderType.Body, unitData.colliderWidth);
        // The ranged box is centred on the unit, so its width is twice the reach.
        colliderManager.SetColliderSize(DestructibleColliderType.Range, stats.GetStatValue(DestructibleStatType.Range) * 2f);
        colliderManager.ToggleColliders(false);
        PlaceOnLane();

        if (vfxController)
            vfxController.Init(this);
        uiUnitController = Singleton<UIUnitManager>.instance.Subscribe(this);
        nameText = Singleton<UIUnitManager>.instance.ShowName(this);
        UpdateUI();
    }

    /// <summary>
    /// Back to the pool, by death or otherwise; the listeners of this life are dropped with it.
    /// </summary>
    public void Remove(bool hasDied)
    {
        if (isInPool)
            return;
        isActive = false;
        isDying = false;
        if (OnRemove != null)
            OnRemove();
        OnRemove = null;
        OnSetPlayer = null;
        OnLaneChange = null;
        animationController.OnRemove();
        colliderManager.ToggleColliders(false);
        colliderManager.OnUnitRemoval();
        if (uiUnitController != null)
            Singleton<UIUnitManager>.instance.Unsubscribe(this);
        uiUnitController = null;
        Singleton<UIUnitManager>.instance.HideName(nameText);
        nameText = null;
        Singleton<UnitManager>.instance.abilityManager.RemoveAbilitiesForUnit(networkID);
        conditions.Init(this);
        targets.Clear();
        unitLinkReference = null;
        // Effects still attached would be put away with the unit, their own clean-up stopped: they
        // go back to their pools now.
        foreach (Poolable fx in GetComponentsInChildren<Poolable>())
        {
            if (fx == this)
                continue;
            fx.transform.parent = null;
            if (fx is AbilityVFXController)
            {
                ((AbilityVFXController)fx).Remove();
                continue;
            }
            fx.ResetPoolable();
            fx.ReturnToPool();
        }
        ReturnToPool();
    }

    public void ManualUpdate()
    {
        if (isInPool)
            return;
        if (vfxController)
            vfxController.ManualUpdate();
    }

    public void ManualFixedUpdate()
    {
        if (isInPool)
            return;
        if (!isActive)
        {
            if (NetworkSingleTon<TimeManager>.instance.networkTime < spawnTime)
                return;
            Activate();
        }
        if (colliderResetSteps > 0 && --colliderResetSteps == 0 && !isDying)
            colliderManager.ToggleColliders(true);

        conditions.ManualUpdate();
        targets.RemoveAll(t => t.unitController == null || t.unitController.isInPool || !t.unitController.isActive || t.unitController.playerID == playerID);
        Walk();
        colliderManager.ManualUpdate();
        if (laneT >= capturePoint && !NeedsCapture())
            hasPassedCapturePoint = true;

        if (PlayerManager.isServer)
            serverController.ManualFixedUpdate();
    }

    public void ManualFixedLateUpdate()
    {
        if (!isInPool && isActive && PlayerManager.isServer)
            serverController.ManualFixedLateUpdate();
    }

    void Activate()
    {
        isActive = true;
        colliderManager.ToggleColliders(true);
        if (animationController.flashController)
            animationController.flashController.IntroFade();
        if (PlayerManager.isServer)
            abilityController.Trigger(UnitAbility.TriggerType.OnSpawn);
    }

    /// <summary>
    /// Walks while in Move (stopping at the capture point when the cannon must be taken first), or
    /// follows a forced move (MoveUnit) whatever the state.
    /// </summary>
    void Walk()
    {
        if (isDying)
            return;
        float step = Time.fixedDeltaTime;
        if (forcedMoveSpeed > 0f)
        {
            float distance = forcedMoveSpeed * step;
            laneT = laneT < forcedMoveTarget ? Mathf.Min(laneT + distance, forcedMoveTarget) : Mathf.Max(laneT - distance, forcedMoveTarget);
            if (laneT == forcedMoveTarget)
                forcedMoveSpeed = 0f;
            if (laneT < capturePoint)
                hasPassedCapturePoint = false;
        }
        else if (state == UnitState.Move && CanMove())
        {
            float next = laneT + stats.GetStatValue(DestructibleStatType.MovementSpeed) * step;
            if (NeedsCapture() && laneT <= capturePoint && next > capturePoint)
                next = capturePoint;
            laneT = Mathf.Min(next, lane.maxDistance);
        }
        else
        {
            return;
        }
        PlaceOnLane();
    }

    void PlaceOnLane()
    {
        bool isLocal = player.isLocalPlayer;
        Vector3 position = lane.GetLanePosition(laneT, isLocal);
        Vector3 ahead = lane.GetLanePosition(laneT + 0.5f, isLocal) - lane.GetLanePosition(laneT - 0.5f, isLocal);
        if (body != null)
            body.MovePosition(position);
        else
            gameObject.transform.position = position;
        if (ahead.sqrMagnitude > 0f)
            gameObject.transform.rotation = Quaternion.LookRotation(ahead, Vector3.up);
    }

    public bool CanMove()
    {
        if (behaviourController.movementDisabled || conditions.GetCondition<DestructibleImmobilizeCondition>() != null)
            return false;
        return conditions.GetCondition<DestructibleFreezeCondition>() == null || conditions.GetCondition<DestructibleSpellShieldCondition>() != null;
    }

    /// <summary>
    /// A freeze or stun stops attacks too; roots only hold the unit in place.
    /// </summary>
    public bool CanAttack()
    {
        if (behaviourController.battleDisabled || behaviourController.attackType == UnitAttackType.NoAttack)
            return false;
        if (conditions.GetCondition<DestructibleSpellShieldCondition>() != null)
            return true;
        List<DestructibleFreezeCondition> freezes = conditions.GetConditions<DestructibleFreezeCondition>();
        for (int i = 0; i < freezes.Count; i++)
        {
            if (!(freezes[i] is DestructibleRootCondition))
                return false;
        }
        return true;
    }

    /// <summary>
    /// The enemy it may hit now: tangible, above ground, alive, touching its body (melee) or inside
    /// its reach (a unit with a Range stat).
    /// </summary>
    public UnitController GetAttackTarget()
    {
        DestructibleColliderType reach = stats.GetStatValue(DestructibleStatType.Range) > 0f ? DestructibleColliderType.Range : DestructibleColliderType.Body;
        for (int i = 0; i < targets.Count; i++)
        {
            UnitController target = targets[i].unitController;
            if (targets[i].colliderType == reach && target.isActive && !target.isDying && target.playerID != playerID
                && target.behaviourController.intangibleness == UnitIntangiblenessType.None && !target.behaviourController.isUnderground)
                return target;
        }
        return null;
    }

    public CannonController GetCannon()
    {
        return Singleton<CannonManager>.instance.GetCannon((byte)laneID);
    }

    /// <summary>
    /// Whether the unit must stop at the capture point and take the cannon there.
    /// </summary>
    public bool NeedsCapture()
    {
        if (hasPassedCapturePoint || !InterfaceStaticData.GetUnitData(unitID).canCapture)
            return false;
        CannonController cannon = GetCannon();
        return cannon != null && cannon.cannonOwner != player;
    }

    public void MoveUnit(float laneT, float speed)
    {
        if (speed <= 0f)
        {
            MoveInstantly(laneT);
            return;
        }
        forcedMoveTarget = Mathf.Clamp(laneT, 0f, lane.maxDistance);
        forcedMoveSpeed = speed;
    }

    public void MoveInstantly(float laneT)
    {
        this.laneT = Mathf.Clamp(laneT, 0f, lane.maxDistance);
        forcedMoveSpeed = 0f;
        if (this.laneT < capturePoint)
            hasPassedCapturePoint = false;
        PlaceOnLane();
    }

    /// <summary>
    /// The master's state, with its lane position, which corrects this peer's.
    /// </summary>
    public void ChangeState(UnitState newState, float pathDistance)
    {
        if (isDying)
            return;
        state = newState;
        if (pathDistance >= 0f && forcedMoveSpeed <= 0f)
            MoveInstantly(pathDistance);
        animationController.SetNextAnimationState(newState);
    }

    /// <summary>
    /// The next hit lands at attackStartTime; the clip is timed to it.
    /// </summary>
    public void StartAttack(double attackStartTime, byte[] unitTargetIDs)
    {
        if (isDying)
            return;
        this.attackStartTime = attackStartTime;
        state = UnitState.Attack;
        animationController.SetNextAnimationState(UnitState.Attack);
        AbilityVFXController.Spawn(InterfaceStaticData.GetUnitData(unitID).attackVisual, this, null, null);
    }

    /// <summary>
    /// A signed change of health (negative is damage) from a unit, or from nothing (spells, ability
    /// effects). The master lets the abilities know and, at 0, lets the unit die.
    /// </summary>
    public void ChangeHealth(UnitController sender, int amount)
    {
        if (!isActive || isDying)
            return;
        int before = health;
        health = Mathf.Clamp(health + amount, 0, maxHealth);
        UpdateUI();
        if (amount < 0 && sender != null)
            InGameEvents.UnitDealDamage(sender.player.isLocalPlayer, sender.unitID, before - health);
        bool killed = health <= 0;
        if (killed && sender != null)
        {
            sender.animationController.OnTargetUnitKilled();
            if (sender.player.isLocalPlayer)
                InGameEvents.LocalUnitBattleWon(sender.unitID);
        }
        if (PlayerManager.isServer)
            serverController.OnHealthChange(sender, amount, killed);
    }

    /// <summary>
    /// Sets health outright; a dying unit given health again lives on.
    /// </summary>
    public void SetHealth(int health)
    {
        this.health = Mathf.Clamp(health, 0, maxHealth);
        if (isDying && this.health > 0)
            SetIsDying(false, 0);
        UpdateUI();
    }

    /// <summary>
    /// Goes over to the other side where it stands: its position is measured from the new side's
    /// village, and its colliders start over so that it meets its new enemies.
    /// </summary>
    public void SetPlayer(PlayerController newPlayer)
    {
        if (newPlayer == null || newPlayer == player)
            return;
        player = newPlayer;
        playerID = newPlayer.playerID;
        laneT = lane.maxDistance - laneT;
        forcedMoveSpeed = 0f;
        hasPassedCapturePoint = laneT > capturePoint;
        state = UnitState.None;
        targets.Clear();
        colliderManager.ToggleColliders(false);
        colliderResetSteps = 2;
        PlaceOnLane();
        if (uiUnitController != null)
        {
            Singleton<UIUnitManager>.instance.Unsubscribe(this);
            uiUnitController = Singleton<UIUnitManager>.instance.Subscribe(this);
            UpdateUI();
        }
        if (OnSetPlayer != null)
            OnSetPlayer();
        animationController.OnConverted();
    }

    public void SetLane(LaneController lane, float laneT)
    {
        if (lane == null)
            return;
        this.lane = lane;
        laneID = lane.laneID;
        targets.Clear();
        MoveInstantly(laneT);
        colliderManager.SetColliderSize(DestructibleColliderType.Range, stats.GetStatValue(DestructibleStatType.Range) * 2f);
        if (!isActive || isDying)
            colliderManager.ToggleColliders(false);
        if (animationController.flashController)
            animationController.flashController.DoChangeLaneColoring();
        if (OnLaneChange != null)
            OnLaneChange();
    }

    /// <summary>
    /// The unit got through: the other village loses the unit's village damage (sent by the
    /// master); the master removes the unit next.
    /// </summary>
    public void ReachVillage()
    {
        int damage = (int)stats.GetStatValue(DestructibleStatType.VillageDamage)
            + (int)player.skillPointManager.GetDefaultModifier(SPDefaultModifierData.SPModifierType.UnitVillageDamage);
        colliderManager.ToggleColliders(false);
        InGameEvents.UnitReachVillage(player.isLocalPlayer, unitID, damage);
        if (PlayerManager.isServer && damage > 0)
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(player.opponent.playerID, -damage, PlayerStatType.Health, laneID, true);
    }

    public void SetIsDying(bool isDying, double removalTime)
    {
        this.isDying = isDying;
        this.removalTime = removalTime;
        if (isDying)
        {
            state = UnitState.None;
            targets.Clear();
            forcedMoveSpeed = 0f;
            colliderManager.ToggleColliders(false);
            animationController.Die();
            if (animationController.flashController)
                animationController.flashController.ExitFade();
            if (uiUnitController != null)
                uiUnitController.RemoveHitPoints();
        }
        else if (isActive)
        {
            colliderManager.ToggleColliders(true);
        }
    }

    public void SkipAttack()
    {
        serverController.SkipAttack();
    }

    public void UpdateUI()
    {
        if (uiUnitController != null && !isDying)
            uiUnitController.UpdateHitPoints(health, maxHealth);
    }

    public void VisualImpact()
    {
        if (animationController.flashController)
            animationController.flashController.ImpactFlash();
    }

    public Transform GetTransform()
    {
        return gameObject.transform;
    }

    /// <summary>
    /// The master keeps the enemies touching the body or inside the reach as targets on every peer.
    /// </summary>
    void OnColliderEvent(IDestructibleController other, DestructibleColliderType colliderType, DestructibleColliderEventType eventType)
    {
        UnitController unit = other as UnitController;
        if (unit == null || unit == this || !isActive || isDying || unit.playerID == playerID || !PlayerManager.isServer)
            return;
        bool entered = eventType == DestructibleColliderEventType.Enter;
        NetworkSingleTon<UnitNetworkController>.instance.AddOrRemoveTargetUnit(networkID, unit.networkID, colliderType, entered);
        if (colliderType == DestructibleColliderType.Body)
            abilityController.Trigger(entered ? UnitAbility.TriggerType.OnEnterEnemyCollider : UnitAbility.TriggerType.OnExitEnemyCollider);
    }

    void OnConditionAdded(DestructibleCondition condition)
    {
        if (animationController != null && !isInPool)
            animationController.ConditionAdded(condition);
    }

    void OnConditionRemoved(DestructibleCondition condition)
    {
        if (animationController != null && !isInPool)
            animationController.ConditionRemoved(condition);
    }

    void OnBehaviourChanged()
    {
        if (animationController != null && isActive && !isDying)
            animationController.SetNextAnimationState(state);
    }
}
