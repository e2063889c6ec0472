/*
 * Makes one cannon per lane on first use and runs the overcharge cycle through the shared fields
 * overChargingPlayer and overchargeStartTime. CheckOvercharge finds whether one player holds every
 * cannon and asks CannonNetworkController to start or cancel. StartOvercharging, CancelOvercharge
 * and ActivateOvercharge set that state and play the effects. On the server, Update asks for an
 * activation once OverchargeDuration has passed since overchargeStartTime. ActivateOvercharge
 * resets the clock, so activations repeat while overChargingPlayer stays set.
 */
using UnityEngine;

/// <summary>
/// The cannons, one in the middle of each lane (networkID = lane ID), made for the match's lanes
/// when first asked for. A side that holds every cannon starts an overcharge; while it still holds
/// them, each overcharge that runs its course hits the other village with all the cannons' damage
/// (plus the side's overcharge skill).
/// </summary>
public class CannonManager : Singleton<CannonManager>
{
    public const float OverchargeDuration = 6.8f;

    private CannonController[] _cannons;
    private double overchargeStartTime;
    [SerializeField]
    private OverchargeFXController overchargeFX;

    public PlayerController overChargingPlayer { get; private set; }

    public CannonController[] cannons
    {
        get
        {
            // The cannons live under the lanes, so a new match's lanes get new ones.
            if (_cannons == null || _cannons.Length == 0 || !_cannons[0])
                BuildCannons();
            return _cannons;
        }
    }

    private double now { get { return NetworkSingleTon<TimeManager>.instance.networkTime; } }

    void BuildCannons()
    {
        // New cannons start neutral, so a holder from the old cannons must not stay overcharging.
        overChargingPlayer = null;
        LaneController[] lanes = LaneManager.instance != null ? LaneManager.instance.laneControllers : null;
        if (lanes == null)
        {
            // With no lanes yet the array is empty, so the getter tries to build again on each
            // call until lanes exist.
            _cannons = new CannonController[0];
            return;
        }
        _cannons = new CannonController[lanes.Length];
        for (int i = 0; i < lanes.Length; i++)
        {
            GameObject cannon = new GameObject("Cannon" + lanes[i].laneID);
            cannon.transform.parent = lanes[i].transform;
            _cannons[i] = cannon.AddComponent<CannonController>();
            // The lane ID, cast to byte, becomes the cannon's networkID that GetCannon matches.
            _cannons[i].Init((byte)lanes[i].laneID, lanes[i]);
        }
    }

    public CannonController GetCannon(byte cannonNetworkID)
    {
        CannonController[] all = cannons;
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].networkID == cannonNetworkID)
                return all[i];
        }
        return null;
    }

    /// <summary>
    /// Master: after a cannon changed hands, starts or cancels the overcharge.
    /// </summary>
    public void CheckOvercharge()
    {
        CannonController[] all = cannons;
        // dominating survives only if every cannon has the same owner: owners A, A, null give
        // null, and so do zero cannons.
        PlayerController dominating = all.Length > 0 ? all[0].cannonOwner : null;
        for (int i = 1; i < all.Length; i++)
        {
            if (all[i].cannonOwner != dominating)
                dominating = null;
        }
        // Comparing with overChargingPlayer keeps a change that leaves the same holder from
        // restarting a running overcharge.
        if (dominating != null && dominating != overChargingPlayer)
            NetworkSingleTon<CannonNetworkController>.instance.StartOvercharging(dominating.playerID, now);
        else if (dominating == null && overChargingPlayer != null)
            NetworkSingleTon<CannonNetworkController>.instance.CancelOvercharge();
    }

    public void StartOvercharging(PlayerController player, double overchargeStartTime)
    {
        overChargingPlayer = player;
        this.overchargeStartTime = overchargeStartTime;
        InGameEvents.OverchargeBegin(player.isLocalPlayer);
        overchargeFX.StartOvercharge();
    }

    public void CancelOvercharge()
    {
        // The effect is cancelled only when an overcharge is running.
        if (overChargingPlayer != null)
            overchargeFX.CancelOvercharge();
        overChargingPlayer = null;
    }

    public void ActivateOvercharge(byte playerID)
    {
        PlayerController player = PlayerManager.GetPlayer(playerID);
        overchargeStartTime = now;
        // Damage is the holder's skill modifier plus each cannon's damage stat, each truncated to
        // int: a modifier of 10 and three cannons at 20 give 70.
        int damage = (int)player.skillPointManager.GetDefaultModifier(SPDefaultModifierData.SPModifierType.OverchargeDamage);
        CannonController[] all = cannons;
        for (int i = 0; i < all.Length; i++)
            damage += (int)all[i].stats.GetStatValue(DestructibleStatType.Damage);
        InGameEvents.CannonAttack(player.isLocalPlayer, damage);
        for (int i = 0; i < all.Length; i++)
            PoolManager.instance.GetPoolable<OverchargeImpactFX>().Init(all[i].laneID, player);
        // Only the server changes the opponent's health; other peers only show the attack and
        // impacts.
        if (PlayerManager.isServer)
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(player.opponent.playerID, -damage, PlayerStatType.Health, -1, true);
    }

    public void ToggleCannonVisuals(bool toggle)
    {
        CannonController[] all = cannons;
        for (int i = 0; i < all.Length; i++)
        {
            // Passing true includes inactive children, so hidden parts are switched as well.
            foreach (Renderer cannonRenderer in all[i].GetComponentsInChildren<Renderer>(true))
                cannonRenderer.enabled = toggle;
        }
    }

    void OnEnable()
    {
        InGameEvents.OnGameOver += OnGameOver;
    }

    void OnDisable()
    {
        InGameEvents.OnGameOver -= OnGameOver;
    }

    void OnGameOver(GameResults results)
    {
        if (overChargingPlayer != null)
            overchargeFX.GameEnded();
    }

    void Update()
    {
        // Only the server times the activation, and it stops once the game has ended.
        if (overChargingPlayer != null && PlayerManager.isServer && now >= overchargeStartTime + OverchargeDuration && !Singleton<GameSceneController>.instance.isGameEnded)
        {
            // Not again before the peers' answer restarts the clock.
            overchargeStartTime = double.MaxValue - OverchargeDuration;
            NetworkSingleTon<CannonNetworkController>.instance.ActivateOvercharge(overChargingPlayer.playerID);
        }
    }
}
