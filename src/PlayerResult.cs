/*
 * Collects one player's match statistics while a game runs. The constructor snapshots fixed values
 * from the player controller and subscribes to in-game events. Each handler ignores events from
 * the other side by comparing the event's local flag with isLocal, then updates counters or per-ID
 * totals. GetResults sets the final win or lose state and unsubscribes, so the returned record
 * stops changing. PlayerOrbAction records each orb use with its match time and the player's health
 * at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerResult
{
    public enum GameStateType
    {
        Win = 1,
        Lose = 2
    }

    private PlayerController playerController;
    private bool isLogging;

    public int titanID { get; private set; }
    public int startingHP { get; private set; }
    public int currentHP { get; private set; }
    public int unitsSpawnedCount { get; private set; }
    public int spellsCastedCount { get; private set; }
    public int orbsUsedCount { get; private set; }
    public int cannonsCaptured { get; private set; }
    public int damageDealtByCannons { get; private set; }
    public int titanPowerUsed { get; private set; }
    public int manaChargeUsed { get; private set; }
    public float matchmakingRating { get; private set; }
    /// <summary>
    /// The only property with a public setter, so code outside this class can set it.
    /// </summary>
    public bool usedAncientUnit { get; set; }
    public bool isLocal { get; private set; }
    public bool isAI { get; private set; }
    /// <summary>
    /// These dictionaries map a unit or spell ID to an accumulated count or amount.
    /// </summary>
    public Dictionary<int, int> lostUnits { get; private set; }
    public Dictionary<int, int> spellStatChanges { get; private set; }
    public Dictionary<int, int> unitsSpawned { get; private set; }
    public Dictionary<int, int> spellsCasted { get; private set; }
    public Dictionary<int, int> unitsSiegeDMG { get; private set; }
    public Dictionary<int, int> unitsDMGDealt { get; private set; }
    public Dictionary<int, int> unitsCaptured { get; private set; }
    public List<PlayerOrbAction> playerOrbActions { get; private set; }
    public GameStateType gameStateType { get; private set; }


    public PlayerResult(PlayerController playerController)
    {
        this.playerController = playerController;
        this.titanID = playerController.titanData.ID;
        this.matchmakingRating = playerController.settings.matchmakingRating;
        this.isLocal = playerController.isLocalPlayer;
        this.isAI = playerController.isAI;
        // Current health starts at the initial maximum and is then refreshed on each health
        // change.
        this.currentHP = this.startingHP = playerController.stats.GetStat(PlayerStatType.Health).InitialValue;
        this.lostUnits = new Dictionary<int, int>();
        this.spellStatChanges = new Dictionary<int, int>();
        this.unitsSpawned = new Dictionary<int, int>();
        this.spellsCasted = new Dictionary<int, int>();
        this.unitsSiegeDMG = new Dictionary<int, int>();
        this.unitsDMGDealt = new Dictionary<int, int>();
        this.unitsCaptured = new Dictionary<int, int>();
        this.playerOrbActions = new List<PlayerOrbAction>();

        InGameEvents.OnOrbActivated += OnOrbActivated;
        InGameEvents.OnHealthChange += OnHealthChange;
        InGameEvents.OnManaCrystalUsed += OnManaChargeUsed;
        InGameEvents.OnTitanPowerUsed += OnTitanPowerUsed;
        InGameEvents.OnCaptureCannon += OnCannonCaptured;
        InGameEvents.OnCannonAttack += OnCannonAttack;
        InGameEvents.OnSpellStatChange += OnSpellStatChange;
        InGameEvents.OnUnitReachVillage += OnUnitReachVillage;
        InGameEvents.OnUnitDealDamage += OnUnitDealDamage;

        // This flag lets StopLogging run its unsubscription only once.
        this.isLogging = true;
    }

    public void StopLogging()
    {
        // Later calls return here, so the handlers are removed only once.
        if(!this.isLogging)
        {
            return;
        }

        InGameEvents.OnOrbActivated -= OnOrbActivated;
        InGameEvents.OnHealthChange -= OnHealthChange;
        InGameEvents.OnManaCrystalUsed -= OnManaChargeUsed;
        InGameEvents.OnTitanPowerUsed -= OnTitanPowerUsed;
        InGameEvents.OnCaptureCannon -= OnCannonCaptured;
        InGameEvents.OnCannonAttack -= OnCannonAttack;
        InGameEvents.OnSpellStatChange -= OnSpellStatChange;
        InGameEvents.OnUnitReachVillage -= OnUnitReachVillage;
        InGameEvents.OnUnitDealDamage -= OnUnitDealDamage;

        this.isLogging = false;
    }

    public PlayerResult GetResults(bool isWinner, GameStateType gameStateType)
    {
        // A winner is always Win. Otherwise the caller's value is used, even if that value is Win.
        this.gameStateType = isWinner ? GameStateType.Win : gameStateType;

        this.StopLogging();
        // Returns this same instance rather than a copy, after logging has stopped.
        return this;
    }

    void OnOrbActivated(bool isLocal, OrbType orbType, int orbID)
    {
        if (this.isLocal != isLocal)
        {
            return;
        }

        switch(orbType)
        {
            case OrbType.Unit:
                // Unit and spell orbs also update a per-ID tally. orbsUsedCount goes up for every
                // orb type, including types outside these two cases.
                this.unitsSpawnedCount++;
                this.AddAmountToDictionary(unitsSpawned, orbID, 1);
                break;
            case OrbType.Spell:
                this.spellsCastedCount++;
                this.AddAmountToDictionary(spellsCasted, orbID, 1);
                break;
        }

        this.orbsUsedCount++;

        // time is the network time minus the game's start time, so it is seconds into the match.
        this.playerOrbActions.Add(new PlayerOrbAction()
        {
            time = (float)NetworkSingleTon<TimeManager>.instance.networkTime - GameSceneController.instance.startTime,
            orbType = orbType,
            orbID = orbID,
            health = this.playerController.stats.GetStatValue(PlayerStatType.Health)
        });
    }

    void OnManaChargeUsed(bool isLocal, bool free)
    {
        if (this.isLocal != isLocal)
        {
            return;
        }
        // Free uses are not counted, so only paid charges add to manaChargeUsed; the titan power
        // handler follows the same rule.
        if (free)
        {
            return;
        }
        this.manaChargeUsed++;
    }

    void OnTitanPowerUsed(bool isLocal, bool free)
    {
        if (this.isLocal != isLocal)
        {
            return;
        }
        if (free)
        {
            return;
        }
        this.titanPowerUsed++;
    }

    void OnHealthChange(bool isLocal, int amountChange, int laneID)
    {
        if (this.isLocal != isLocal)
        {
            return;
        }

        // Reads the stat directly instead of adding amountChange, so the stored value always
        // matches the player's current health.
        this.currentHP = this.playerController.stats.GetStatValue(PlayerStatType.Health);
    }

    void OnUnitLost(bool isLocalPlayer, int unitID)
    {
        if (this.isLocal != isLocalPlayer)
        {
            return;
        }

        if (this.lostUnits.ContainsKey(unitID))
        {
            this.lostUnits[unitID]++;
        }
        else
        {
            this.lostUnits.Add(unitID, 1);
        }
    }

    void OnCannonCaptured(bool isLocalPlayer, int unitID)
    {
        if (this.isLocal != isLocalPlayer)
        {
            return;
        }

        this.cannonsCaptured++;
        this.AddAmountToDictionary(unitsCaptured, unitID, 1);
    }

    void OnCannonAttack(bool isLocalPlayer, int damage)
    {
        if (this.isLocal != isLocalPlayer)
        {
            return;
        }

        // The damage amounts from cannon attacks are summed into one total.
        this.damageDealtByCannons += damage;
    }

    void OnSpellStatChange(bool isLocalPlayer, int spellID, int amount)
    {
        if (this.isLocal != isLocalPlayer)
        {
            return;
        }

        // Spell stat changes are stored as absolute values. For example, a -5 change and a +3
        // change total 8.
        amount = Mathf.Abs(amount);
        this.AddAmountToDictionary(spellStatChanges, spellID, amount);
    }

    void OnUnitReachVillage(bool isLocal, int unitID, int damage)
    {
        if (this.isLocal != isLocal)
        {
            return;
        }

        this.AddAmountToDictionary(unitsSiegeDMG, unitID, damage);
    }

    void OnUnitDealDamage(bool isLocalPlayer, int unitID, int damage)
    {
        if (this.isLocal != isLocalPlayer)
        {
            return;
        }

        this.AddAmountToDictionary(unitsDMGDealt, unitID, damage);
    }

    /// <summary>
    /// Creates the key with the given amount or adds to the existing total. For example, adding 4
    /// and then 6 to key 2 stores 10.
    /// </summary>
    void AddAmountToDictionary(Dictionary<int, int> dict, int key, int amount)
    {
        if (dict.ContainsKey(key))
        {
            dict[key] += amount;
        }
        else
        {
            dict.Add(key, amount);
        }
    }
}

public class PlayerOrbAction
{
    /// <summary>
    /// Seconds since the match started when the orb was used.
    /// </summary>
    public float time;
    public OrbType orbType;
    public int orbID;
    /// <summary>
    /// The owning player's health at the moment of the orb action.
    /// </summary>
    public int health;
}
