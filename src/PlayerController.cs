/*
 * Holds one match participant's state and routes its actions. PlayerController is spawned once per
 * player and, in Init, wires its child OrbManager, SkillPointManager and a new PlayerStats from a
 * PlayerGameSettings. It forwards mana potion and titan power activation to the
 * PlayerClientController only on the client that drives that player (local human, AI, or any
 * client in dev mode). Cooldown ready times arrive through the CoolDown methods and gate the Can
 * checks against the shared network clock. PlayerGameSettings carries a player's loadout and
 * identity, and can build an AI opponent from the local player's settings by randomizing titan,
 * skin, upgrade levels and skill points within profile limits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Found on the same GameObject in Awake; it is only driven on the client that controls this
    /// player.
    /// </summary>
    PlayerClientController clientController;
    public OrbManager orbManager { get; private set; }
    public SkillPointManager skillPointManager { get; private set; }

    public PlayerGameSettings settings { get; private set; }
    public int playerID { get { return settings.playerID; } }
    public bool isLocalPlayer { get { return settings.isLocalPlayer; } }
    public bool isAI { get { return settings.isAI; } }
    /// <summary>
    /// Set by MarkAsReady and not cleared anywhere here; PlayerManager.ArePlayersReady polls it.
    /// </summary>
    public bool isReady { get; private set; }
    public PlayerController opponent { get { return PlayerManager.GetOppositePlayer(this); } }
    public TitanData titanData { get { return InterfaceStaticData.GetTitanData(settings.titanID); } }

    public PlayerStats stats { get; private set; }

    public PlayerResult playerResult { get; private set; }
    public AIController aiController { get; private set; }

    /// <summary>
    /// Network time at which the next potion may be used. It starts at 0, so a potion is usable as
    /// soon as a charge exists.
    /// </summary>
    public double manaPotionReadyTime { get; private set; }
    public double titanPowerReadyTime { get; private set; }

    /// <summary>
    /// Order matters here. settings must be assigned before PlayerStats is built, because its
    /// constructor reads player.settings and the skill point manager's StartingMana modifier, so
    /// skillPointManager.Init runs first. Both managers are looked up in Awake, so Init must follow
    /// Awake, as PlayerManager.AddPlayer does right after Instantiate.
    /// </summary>
    public void Init(PlayerGameSettings settings)
    {
        this.settings = settings;
        skillPointManager.Init(this);
        stats = new PlayerStats(this, settings);
        orbManager.Init(this);

        if (settings.isAI)
        {
            // Only players flagged as AI get an AIController at setup; a human player can be
            // switched over later through ActivateAI.
            aiController = gameObject.AddComponent<AIController>();
            aiController.Init(this);
        }

        playerResult = new PlayerResult(this);
    }

    /// <summary>
    /// Flipping settings.isAI also makes settings.isLocalPlayer report false, while FixedUpdate
    /// keeps driving the client controller through the isAI branch.
    /// </summary>
    public void ActivateAI()
    {
        settings.isAI = true;
        aiController = gameObject.AddComponent<AIController>();
        aiController.Init(this);
    }

    public bool CanActivateManaPotion()
    {
        // Needs at least one charge, and the shared network clock must have reached the cooldown
        // end; e.g. a readyTime of 12.5 blocks activation until networkTime is 12.5 or later.
        return stats.GetStatValue(PlayerStatType.ManaPotion) > 0 && NetworkSingleTon<TimeManager>.instance.networkTime >= manaPotionReadyTime;
    }

    public void ActivateManaPotion()
    {
        // Every client reaches this through the broadcast RPC, but only the client that drives
        // this player acts on it.
        if (isLocalPlayer || isAI || Globals.devMode)
            clientController.ActivateManaPotion();
    }

    public bool CanActivateTitanPower()
    {
        return stats.GetStatValue(PlayerStatType.TitanPower) > 0 && NetworkSingleTon<TimeManager>.instance.networkTime >= titanPowerReadyTime;
    }

    public bool HasTitanPowerTargets()
    {
        SpellData sd = InterfaceStaticData.GetSpellData(titanData.specialPower.orbID);
        // Spells that are not unit spells count as always having targets.
        if (!(sd is UnitSpellData)) return true;

        UnitSpellData usd = sd as UnitSpellData;
        // Unit spells that need no targets also count as always having targets.
        if (!usd.requiresTargets) return true;
        // Otherwise the power is usable only if UnitManager returns at least one unit for the
        // spell's playerTarget and lanes.
        return Singleton<UnitManager>.instance.GetUnits(playerID, usd.playerTarget, 0, true, true, usd.lanes).Count > 0;
    }

    public void ActivateTitanPower()
    {
        if (isLocalPlayer || isAI || Globals.devMode)
            clientController.ActivateTitanPower();
    }

    public void CoolDownManaPotion(double readyTime, bool updateCharges)
    {
        // The ready time is stored on every client so the Can checks agree everywhere; the button
        // cooldown is drawn only on the local human's screen, and not in dev mode.
        manaPotionReadyTime = readyTime;

        if (isLocalPlayer && !Globals.devMode) InterfaceIngameUI.CoolDownManaButton(readyTime, stats.GetStatValue(PlayerStatType.ManaPotion), updateCharges);
    }

    public void CoolDownTitanPower(double readyTime, bool updateCharges)
    {
        titanPowerReadyTime = readyTime;

        if (isLocalPlayer && !Globals.devMode) InterfaceIngameUI.CoolDownTitanPowerButton(readyTime, stats.GetStatValue(PlayerStatType.TitanPower), updateCharges);
    }

    public void OnGameInit()
    {
    }

    public void OnGameStart()
    {
        // Stats restamp their update times with the current network time and draw the initial
        // health bars before the client controller is started.
        stats.OnGameStart();

        // Start client controller
        if (isLocalPlayer || isAI || Globals.devMode) clientController.ClientStart();
    }

    public void MarkAsReady()
    {
        isReady = true;
    }

    void Awake()
    {
        clientController = GetComponent<PlayerClientController>();
        orbManager = GetComponentInChildren<OrbManager>();
        skillPointManager = GetComponentInChildren<SkillPointManager>();
    }

    void OnDestroy()
    {
        // playerResult is null if Init never ran.
        if (playerResult != null) playerResult.StopLogging();
    }

    void FixedUpdate()
    {
        if (isLocalPlayer || isAI || Globals.devMode)
        {
            // Nothing is driven while the session is not running or Photon is disconnected; the
            // early return skips the manual update for that physics step.
            if (!Singleton<GameSceneController>.instance.isInSession || !PhotonNetwork.connected) return;
            clientController.ManualUpdate();
        }
    }
}

/// <summary>
/// Per-player loadout and identity. Most setters are private, so values come from the constructors,
/// CreateAI or the few mutators below.
/// </summary>
[Serializable]
public class PlayerGameSettings
{
    /// <summary>
    /// Last result of comparing playerID with the Photon player ID, kept so that isLocalPlayer can
    /// still answer while disconnected.
    /// </summary>
    private bool _isLocalPlayer = false;

    public string username { get; private set; }
    public string countryID { get; private set; }
    public float matchmakingRating { get; private set; }
    public int playerID { get; private set; }

    public int titanID { get; private set; }
    public int titanSkinID { get; private set; }
    public int islandSkinID { get; private set; }

    /// <summary>
    /// Publicly settable because AI takeover and AI creation set it after construction.
    /// </summary>
    public bool isAI { get; set; }
    public float matchingAIDifficulty { get; set; }

    public int startingHealth { get; private set; }

    public int maxMana { get; private set; }
    public int numManaBundles { get; private set; }
    public int maxManaBundles { get; private set; }
    public int numTitanPowers { get; private set; }
    public int maxTitanPowers { get; private set; }

    public int[] units { get; private set; }
    public int[] spells { get; private set; }
    public int ancientUnit { get; private set; }
    public int ancientUnitUpgrade { get; private set; }
    public int[] skillPoints { get; private set; }

    public string aiUsername { get; private set; }
    public string aiCountryID { get; private set; }

    public int Level { get; private set; }

    public int ZoneID { get; private set; }

    public int aiMatchmakingRating { get; private set; }


    public PlayerGameSettings()
    {
    }

    /// <summary>
    /// Builds a human player's settings. playerID is not a parameter here and stays 0 until
    /// SetPlayerID is called, isAI is forced to false, and ancientUnitLevel is stored in
    /// ancientUnitUpgrade.
    /// </summary>
    public PlayerGameSettings(string username, string countryID, float matchmakingRating, int titanID, int titanSkinID, int startingHealth, int maxMana, int numManaBundles, int maxManaBundles, int numTitanPowers, int maxTitanPowers, int[] units, int[] spells, int ancientUnit, int ancientUnitLevel, int[] skillPoints, float matchingAIDifficulty, string aiUsername, string aiCountryID, int aiRating, int ZoneID, int level, int islandSkinID)
    {
        this.username = username;
        this.countryID = countryID;
        this.matchmakingRating = matchmakingRating;
        this.titanID = titanID;
        this.titanSkinID = titanSkinID;
        this.numManaBundles = numManaBundles;
        this.maxManaBundles = maxManaBundles;
        this.numTitanPowers = numTitanPowers;
        this.maxTitanPowers = maxTitanPowers;
        this.startingHealth = startingHealth;
        this.maxMana = maxMana;
        this.units = units;
        this.spells = spells;
        this.ancientUnit = ancientUnit;

        this.isAI = false;

        this.skillPoints = skillPoints;
        this.matchingAIDifficulty = matchingAIDifficulty;

        this.aiUsername = aiUsername;
        this.aiCountryID = aiCountryID;
        this.aiMatchmakingRating = aiRating;

        this.ZoneID = ZoneID;

        this.Level = level;

        this.ancientUnitUpgrade = ancientUnitLevel;

        this.islandSkinID = islandSkinID;
    }

    /// <summary>
    /// Builds either side of a tutorial match. The isAI flag chooses the AI or the player entries
    /// of tutorialMatchData.rules for name, titan, skin, units and spells, and the remaining values
    /// come from the arguments.
    /// </summary>
    public PlayerGameSettings(TutorialMatchData tutorialMatchData, string username, string countryID, bool isAI, int titanSkinID, int startingHealth, int maxMana, int numManaBundles, int maxManaBundles, int numTitanPowers, int maxTitanPowers, int ancientUnit, int[] skillPoints)
    {
        this.username = (isAI == false ? username : tutorialMatchData.tutorialAIName);
        this.countryID = countryID;
        this.titanID = (isAI == false ? tutorialMatchData.rules.playerTitan.titanID : tutorialMatchData.rules.aiTitan.titanID);
        this.titanSkinID = titanSkinID;
        if (isAI == true)
        {
            this.titanSkinID = tutorialMatchData.rules.aiSkinID;
        }
        this.numManaBundles = numManaBundles;
        this.maxManaBundles = maxManaBundles;
        this.numTitanPowers = numTitanPowers;
        this.maxTitanPowers = maxTitanPowers;
        this.startingHealth = startingHealth;
        this.maxMana = maxMana;
        this.units = OrbRefToID(isAI == false ? tutorialMatchData.rules.playerUnits : tutorialMatchData.rules.aiUnits);
        this.spells = OrbRefToID(isAI == false ? tutorialMatchData.rules.playerSpells : tutorialMatchData.rules.aiSpells);
        this.ancientUnit = ancientUnit;

        this.isAI = isAI;

        matchingAIDifficulty = tutorialMatchData.rules.difficulty;

        // Eases the AI after recent losses. For example, a rules difficulty of 0.5 becomes 0.45
        // after one loss and 0.475 after two or more; the clamp then keeps the result between 0
        // and 1.
        if (isAI)
        {
            int lostStreak = GameManager.instance.PlayerProfile.Model.LostStreak;

            if (lostStreak == 1)
                matchingAIDifficulty -= 0.05f;
            else if (lostStreak >= 2)
                matchingAIDifficulty -= 0.025f;
        }

        matchingAIDifficulty = Mathf.Clamp01(matchingAIDifficulty);

        this.skillPoints = skillPoints;
    }

    /// <summary>
    /// While connected, the value is recomputed by comparing playerID with the local Photon
    /// player's ID. When disconnected, the last cached answer is returned. An AI player is never
    /// local, whatever the cache holds.
    /// </summary>
    public bool isLocalPlayer
    {
        get
        {
            if (PhotonNetwork.connected) _isLocalPlayer = (playerID == PhotonNetwork.player.ID);
            if (isAI) return false;
            return _isLocalPlayer;
        }
    }

    /// <summary>
    /// Full constructor that takes playerID and isAI directly and assigns every value as given,
    /// with no adjustment.
    /// </summary>
    public PlayerGameSettings(int playerID, string username, string countryID, float matchmakingRating, int titanID, int titanSkinID, int startingHealth, int maxMana, int numManaBundles, int maxManaBundles, int numTitanPowers, int maxTitanPowers, int[] units, int[] spells, int ancientUnit, int ancientUpgrade, int[] skillPoints, bool isAI, float matchingAIDifficulty, string aiUsername, string aiCountryID, int aiRating, int level, int islandSkinID)
    {
        this.playerID = playerID;
        this.username = username;
        this.countryID = countryID;
        this.matchmakingRating = matchmakingRating;
        this.titanID = titanID;
        this.titanSkinID = titanSkinID;
        this.startingHealth = startingHealth;
        this.maxMana = maxMana;
        this.numManaBundles = numManaBundles;
        this.maxManaBundles = maxManaBundles;
        this.numTitanPowers = numTitanPowers;
        this.maxTitanPowers = maxTitanPowers;
        this.units = units;
        this.spells = spells;
        this.ancientUnit = ancientUnit;
        this.ancientUnitUpgrade = ancientUpgrade;
        this.skillPoints = skillPoints;
        this.isAI = isAI;
        this.matchingAIDifficulty = matchingAIDifficulty;
        this.aiUsername = aiUsername;
        this.aiCountryID = aiCountryID;
        this.aiMatchmakingRating = aiRating;

        this.Level = level;

        this.islandSkinID = islandSkinID;
    }

    /// <summary>
    /// Picks a random titan. The int overload of Random.Range excludes its maximum, so any index
    /// from 0 to Count - 1 can come up.
    /// </summary>
    public static PlayerGameSettings CreateAI(PlayerGameSettings localPlayerGameSettings)
    {
        List<TitanData> titanDatas = InterfaceStaticData.GetAllTitanData(false);
        return CreateAI(localPlayerGameSettings, titanDatas[UnityEngine.Random.Range(0, titanDatas.Count)].ID);
    }

    /// <summary>
    /// Derives an AI opponent from the local player's settings using the first AI profile. The
    /// skin, the upgrade values and the skill point count vary randomly within profile bounds.
    /// Difficulty, ancient unit upgrade, AI name, country and rating are taken straight from the
    /// local settings.
    /// </summary>
    public static PlayerGameSettings CreateAI(PlayerGameSettings localPlayerGameSettings, int titanID)
    {
        PlayerGameSettings aiSettings = new PlayerGameSettings();
        aiSettings.titanID = titanID;
        AIProfileData profile = InterfaceStaticData.gameSettings.aiProfiles[0];

        TitanSkinData[] titanSkins = InterfaceStaticData.GetTitanData(aiSettings.titanID).skins;
        Vector2 determinedSkin = profile.allowedSkinIndices;
        // The float range is widened by one and then truncated, so allowed indices (0, 2) almost
        // always give 0, 1 or 2.
        int selectedSkin = (int)UnityEngine.Random.Range(determinedSkin.x, determinedSkin.y + 1);

        // An index beyond the titan's skins falls back to skin 0.
        if (selectedSkin >= titanSkins.Length)
            selectedSkin = 0;

        int titanSkinID = InterfaceStaticData.GetTitanData(titanID).skins[selectedSkin].skinID;
        aiSettings.titanSkinID = titanSkinID;

        //Return matching difficulty
        aiSettings.matchingAIDifficulty = localPlayerGameSettings.matchingAIDifficulty;

        // Upgrades
        aiSettings.startingHealth = DifferantiateAIUpgradeConstants(localPlayerGameSettings.startingHealth, InterfaceStaticData.metaGameSettings.UpgradeablesProperties[UpgradeablesConstants.HitPoints], profile.maxHpDifference);
        aiSettings.maxMana = DifferantiateAIUpgradeConstants(localPlayerGameSettings.maxMana, InterfaceStaticData.metaGameSettings.UpgradeablesProperties[UpgradeablesConstants.Mana], profile.maxManaDifference);
        aiSettings.numManaBundles = DifferantiateAIUpgradeConstants(localPlayerGameSettings.numManaBundles, InterfaceStaticData.metaGameSettings.UpgradeablesProperties[UpgradeablesConstants.ManaChargeCapacity], profile.numManaChargeDifference);
        aiSettings.numTitanPowers = DifferantiateAIUpgradeConstants(localPlayerGameSettings.numTitanPowers, InterfaceStaticData.metaGameSettings.UpgradeablesProperties[UpgradeablesConstants.PowerChargeCapacity], profile.numTitanPowerDifference);

        // The charge caps come from the global meta settings, not from the local player.
        aiSettings.maxManaBundles = InterfaceStaticData.metaGameSettings.generalData.MaxManaChargesPerGame;
        aiSettings.maxTitanPowers = InterfaceStaticData.metaGameSettings.generalData.MaxPowerChargesPerGame;

        //Get Abilities
        aiSettings.units = InterfaceStaticData.GetTitanData(aiSettings.titanID).GetAllowedOrbIDs(OrbType.Unit);
        aiSettings.spells = InterfaceStaticData.GetTitanData(aiSettings.titanID).GetAllowedOrbIDs(OrbType.Spell);
        // ancientUnit is set to -1 rather than copied from the local player, while the upgrade
        // level is copied.
        aiSettings.ancientUnit = -1;
        aiSettings.ancientUnitUpgrade = localPlayerGameSettings.ancientUnitUpgrade;
        aiSettings.isAI = true;
        // The AI's displayed name, country and rating are the ones prepared on the local player's
        // settings.
        aiSettings.username = localPlayerGameSettings.aiUsername;
        aiSettings.countryID = localPlayerGameSettings.aiCountryID;
        aiSettings.aiMatchmakingRating = localPlayerGameSettings.aiMatchmakingRating;

        if (localPlayerGameSettings.skillPoints != null)
        {
            // The length varies by up to skillTreeDifference either way and is floored at 0; e.g.
            // 5 local points with a difference of 2 gives 3 to 7 entries.
            aiSettings.skillPoints = new int[Mathf.Max(0, localPlayerGameSettings.skillPoints.Length + UnityEngine.Random.Range(-profile.skillTreeDifference, profile.skillTreeDifference + 1))];
            Array.Copy(localPlayerGameSettings.skillPoints, aiSettings.skillPoints, Mathf.Min(aiSettings.skillPoints.Length, localPlayerGameSettings.skillPoints.Length));

            // Each entry becomes 0 or 1, since the int Random.Range excludes 2.
            for (int i = 0; i < aiSettings.skillPoints.Length; i++)
            {
                aiSettings.skillPoints[i] = UnityEngine.Random.Range(0, 2);
            }
        }
        else
        {
            // With no local skill points, the AI gets an empty array rather than null.
            aiSettings.skillPoints = new int[0];
        }

        return aiSettings;
    }

    /// <summary>
    /// Shifts a value by a random whole number of upgrade steps and clamps it to the upgradeable's
    /// range. For example, with start 100, difference 1, multiplier 10, base 100 and five prices,
    /// the candidates 90, 100 and 110 are clamped to 100..150, giving 100, 100 or 110.
    /// </summary>
    private static int DifferantiateAIUpgradeConstants(int startingValue, UpgradeablesConstantsProperties constantProperties, int difference)
    {
        return Mathf.Clamp(startingValue + GetRandomDifference(difference) * constantProperties.upgradeMultipliers, constantProperties.startingUpgradeConstant, constantProperties.startingUpgradeConstant + constantProperties.prices.Count * constantProperties.upgradeMultipliers);
    }

    private static int GetRandomDifference(int diff)
    {
        // Covers -diff to diff inclusive, since the int Random.Range excludes its upper bound.
        return UnityEngine.Random.Range(-diff, diff + 1);
    }

    public void SetPlayerID(int playerID)
    {
        this.playerID = playerID;
    }

    public void ActivateAI()
    {
        isAI = true;
    }

    /// <summary>
    /// Takes the position of the current titanID in InterfaceStaticData.titans, adds one, and uses
    /// that as an index into GetAllTitanData(false). If titanID is not found, the position stays 0,
    /// so index 1 is chosen. The method returns true when the index wraps back to 0, and it reloads
    /// units and spells for the new titan.
    /// </summary>
    public bool SetNextAITitan()
    {
        bool flipSkin = false;
        int lastID = 0;

        for (int i = 0; i < InterfaceStaticData.titans.Length; i++)
        {
            if (InterfaceStaticData.titans[i].ID == titanID)
            {
                lastID = i;
                break;
            }
        }

        lastID += 1;

        List<TitanData> data = InterfaceStaticData.GetAllTitanData(false);

        if (lastID >= data.Count)
        {
            lastID = 0;
            flipSkin = true;
        }

        titanID = data[lastID].ID;

        units = InterfaceStaticData.GetTitanData(titanID).GetAllowedOrbIDs(OrbType.Unit);
        spells = InterfaceStaticData.GetTitanData(titanID).GetAllowedOrbIDs(OrbType.Spell);

        return flipSkin;
    }

    #region Helper Methods

    /// <summary>
    /// Flattens orb references into their orbID values, keeping the same order and length.
    /// </summary>
    private int[] OrbRefToID(OrbReference[] orbs)
    {
        int[] ids = new int[orbs.Length];
        for (int i = 0; i < orbs.Length; i++)
            ids[i] = orbs[i].orbID;
        return ids;
    }

    #endregion
}
