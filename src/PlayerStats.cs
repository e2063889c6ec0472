/*
 * Keeps a player's four match resources as PlayerStatsEntity records: health, mana, mana potion
 * charges and titan power charges. They are built from the player's settings, the skill point
 * modifiers and any tutorial overrides. Changes arrive through SetStatValue, which clamps the
 * value, raises OnStatChanged with the applied change, refreshes the health bar, and fires the
 * stat's titan animation or in-game event. Each entity keeps its initial and current values in mem
 * by key and stamps the network time of its last update.
 */
using UnityEngine;
using System;

public class PlayerStats
{
    public PlayerController player { get; private set; }

    PlayerStatsEntity[] statsEntities;

    public PlayerStats(PlayerController player, PlayerGameSettings settings)
    {
        this.player = player;

        int health = player.settings.startingHealth;
        // Starting mana is the global base plus the StartingMana skill point modifier cut to an
        // int; e.g. 3 plus 1.5 gives 4.
        int startMana = InterfaceStaticData.gameSettings.startingMana + (int)player.skillPointManager.GetDefaultModifier(SPDefaultModifierData.SPModifierType.StartingMana);
        // In a tutorial, any rule value above -1 replaces the computed health or starting mana for
        // that side; -1 keeps the computed value.
        if (Singleton<CoreGameTutorialController>.instance.isTutorial == true)
        {
            if (player.isAI)
            {
                if (Singleton<CoreGameTutorialController>.instance.data.rules.aiHP > -1)
                    health = Singleton<CoreGameTutorialController>.instance.data.rules.aiHP;
                if (Singleton<CoreGameTutorialController>.instance.data.rules.aiStartMana > -1)
                    startMana = Singleton<CoreGameTutorialController>.instance.data.rules.aiStartMana;
            }
            else
            {
                if (Singleton<CoreGameTutorialController>.instance.data.rules.playerHP > -1)
                    health = Singleton<CoreGameTutorialController>.instance.data.rules.playerHP;
                if (Singleton<CoreGameTutorialController>.instance.data.rules.playerStartMana > -1)
                    startMana = Singleton<CoreGameTutorialController>.instance.data.rules.playerStartMana;
            }
        }

        // Only mana gets a range, 0 to maxMana; health has none and so is never clamped. Charges
        // start at the smaller of owned and allowed, e.g. 5 potions with a cap of 3 gives 3. A
        // maxMana of 0 yields the zero vector, which SetValue treats as no range.
        statsEntities = new PlayerStatsEntity[4]
        {
            new PlayerStatsEntity(PlayerStatType.Health, health),
            new PlayerStatsEntity(PlayerStatType.Mana, startMana, new Vector2(0, player.settings.maxMana)),
            new PlayerStatsEntity(PlayerStatType.ManaPotion, Mathf.Min(player.settings.numManaBundles, player.settings.maxManaBundles)),
            new PlayerStatsEntity(PlayerStatType.TitanPower, Mathf.Min(player.settings.numTitanPowers, player.settings.maxTitanPowers))
        };
    }

    public void OnGameStart()
    {
        // Restamps every stat with the current network time, then redraws the UI as its initial
        // state.
        for (int i = 0; i < statsEntities.Length; i++)
        {
            statsEntities[i].ResetLastUpdateTime();
        }

        UpdateUI(true);
    }

    /// <summary>
    /// Receives the player, the stat and the change actually applied after clamping.
    /// </summary>
    public event Action<PlayerController, PlayerStatType, int> OnStatChanged;

    public int GetStatValue(PlayerStatType statType)
    {
        return GetStat(statType).CurrentValue;
    }

    public void SetStatValue(int value, PlayerStatType statType, int laneID, bool resetLastUpdateTime)
    {
        // Health changes are dropped in tutorials that have village damage turned off.
        if (statType == PlayerStatType.Health && Singleton<CoreGameTutorialController>.instance.isTutorial && !Singleton<CoreGameTutorialController>.instance.isVillageDamageEnabled)
            return;
        // Every change is dropped once the game has ended.
        if (Singleton<GameSceneController>.instance.isGameEnded)
            return;

        PlayerStatsEntity stat = GetStat(statType);
        int oldValue = stat.CurrentValue;
        // delta compares the requested value, before clamping, with the old value; the change
        // reported below uses the clamped result instead.
        int delta = oldValue - value;

        stat.SetValue(value, resetLastUpdateTime);

        if (OnStatChanged != null)
            OnStatChanged(player, statType, stat.CurrentValue - oldValue);

        UpdateUI(statType, false);

        switch (statType)
        {
            case PlayerStatType.TitanPower:
                NetworkSingleTon<TitanManager>.instance.GetTitan(player).TriggerAnimation(TitanState.SpellCast);
                break;
            case PlayerStatType.ManaPotion:
                NetworkSingleTon<TitanManager>.instance.GetTitan(player).TriggerAnimation(TitanState.ManaPotion);
                break;
            case PlayerStatType.Health:
                InGameEvents.HealthChange(player.isLocalPlayer, stat.CurrentValue - oldValue, laneID);
                // The hit marker appears only when the requested value differs from the old one.
                if(Mathf.Abs(delta) > 0)
                InterfaceIngameUI.ShowVillageHitMarker(player.isLocalPlayer, laneID, stat.CurrentValue - oldValue);
                break;
            case PlayerStatType.Mana:
                InGameEvents.ManaTick(player.isLocalPlayer);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Linear search over the four entities; returns null for a type not held here.
    /// </summary>
    public PlayerStatsEntity GetStat(PlayerStatType statType)
    {
        for (int i = 0; i < statsEntities.Length; i++)
        {
            if (statsEntities[i].statType == statType)
                return statsEntities[i];
        }

        return null;
    }

    void UpdateUI(bool isInit)
    {
        for (int i = 0; i < statsEntities.Length; i++)
        {
            UpdateUI(statsEntities[i].statType, isInit);
        }
    }

    /// <summary>
    /// Only health drives UI here; the entity's InitialValue is passed as the bar's full amount.
    /// </summary>
    void UpdateUI(PlayerStatType statType, bool isInit)
    {
        switch (statType)
        {
            case PlayerStatType.Health:
                InterfaceIngameUI.SetVillageHealthBar(GetStatValue(PlayerStatType.Health), GetStat(PlayerStatType.Health).InitialValue, player.isLocalPlayer, isInit);
                break;
            case PlayerStatType.Mana:
                if (player.isLocalPlayer)
                {
                }
                break;
            default:
                break;
        }
    } 
}

/// <summary>
/// One stat's value, with an optional clamp range and the network time of its last update.
/// </summary>
public class PlayerStatsEntity
{
    /// <summary>
    /// InitialValue is floored at 0, while the current value starts from the raw argument and is
    /// clamped only if a range was given. The default Vector2 argument means no range.
    /// </summary>
    public PlayerStatsEntity(PlayerStatType statType, int initialValue, Vector2 minMaxValue = new Vector2())
    {
        InitialValue = Mathf.Max(0, initialValue); 
        this.statType = statType;
        this.minMaxValue = minMaxValue;

        SetValue(initialValue, true);
    }

    /// <summary>
    /// Field initialisers run before the constructor body, so mem exists by the time the
    /// constructor writes through the properties.
    /// </summary>
    TALBETOR.ObfuscatedMemory<string> mem = new TALBETOR.ObfuscatedMemory<string>();
    /// <summary>
    /// Both values are read from and written to mem under a fixed string key on each access, rather
    /// than held in fields.
    /// </summary>
    public int InitialValue{
        get
        {
            return mem.GetInt32("InitialValue");
        }
        set
        {
            mem.SetInt32("InitialValue", value);
        }
    }

    public int CurrentValue
    {
        get
        {
            return mem.GetInt32("CurrentValue");
        }
        set
        {
            mem.SetInt32("CurrentValue", value);
        }
    }

    public Vector2 minMaxValue { get; private set; }
    public PlayerStatType statType { get; private set; }
    public double lastUpdateTime { get; private set; }

    /// <summary>
    /// Clamping applies only when a non-zero range was set; e.g. range (0, 10) turns 14 into 10.
    /// The timestamp is refreshed only on request.
    /// </summary>
    public void SetValue(int value, bool resetLastUpdateTime)
    {
        CurrentValue = value;
        if (minMaxValue != new Vector2())
            CurrentValue = Mathf.Clamp(CurrentValue, (int)minMaxValue.x, (int)minMaxValue.y);

        if (resetLastUpdateTime)
            ResetLastUpdateTime();
    }

    /// <summary>
    /// For an entity without a range, y is 0, so this is true only at zero.
    /// </summary>
    public bool IsMax()
    {
        return CurrentValue == minMaxValue.y;
    }

    public void ResetLastUpdateTime()
    {
        lastUpdateTime = NetworkSingleTon<TimeManager>.instance.networkTime;
    }
}
