/*
 * Runs a scripted tutorial match. Init loads the match data for a tutorial ID, wraps each story
 * definition in a TutorialStory and subscribes to in-game events. Those events, plus per-frame
 * click, instant and timer checks, become trigger types that TriggerActiveStories hands to the
 * stories in array order. A story activates on its appear trigger and completes on its disappear
 * trigger, and in doing so it runs its actions, changes the time scale and sets the UI focus.
 * Other game code asks the controller for the current rules, such as allowed lanes, orb limits,
 * auto-draw, mana gain and whether the AI is off. Init must run before OnGameStart, and Update
 * does nothing until OnGameStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CoreGameTutorialController : Singleton<CoreGameTutorialController>
{
    /// <summary>
    /// Stays null until Init, so isTutorial is false before then and the query methods return their
    /// permissive defaults.
    /// </summary>
    public TutorialMatchData data { get; private set; }

    public bool isTutorial { get { return data != null; } }

    /// <summary>
    /// Init sets this to true, and EnableVillageDamage or DisabledVillageDamage story actions
    /// change it.
    /// </summary>
    public bool isVillageDamageEnabled { get; private set; }
    public bool isManaGainEnabled { get; private set; }
    /// <summary>
    /// Awake sets this to true, and after that each story that activates overwrites it with its own
    /// isInteractable setting.
    /// </summary>
    public bool isInteractable { get; private set; }
    /// <summary>
    /// Holds runtime state at the same indices as data.stories. Order matters because the trigger
    /// and update loops stop at the first story that blocks.
    /// </summary>
    public TutorialStory[] stories { get; private set; }

    /// <summary>
    /// Both auto-draw flags start from data.rules.autoDraw, and ToggleUnitAutoDraw or
    /// ToggleSpellAutoDraw actions flip them one at a time.
    /// </summary>
    bool isAutodrawUnitsActive;
    bool isAutodrawSpellsActive;

    /// <summary>
    /// OnDisable reads this to decide whether there are subscriptions to remove.
    /// </summary>
    bool isInitilized;
    /// <summary>
    /// Unscaled time of the last reset. It drives the OnTime elapsed value, the 0.5 s click guard
    /// and each story's per-trigger delay. OnGameStart resets it, and so does any non-ongoing story
    /// that activates or completes.
    /// </summary>
    double lastStoryActivityTime;

    bool isTutorialRunning;

    /// <summary>
    /// Reads data.rules and data.stories directly, so the tutorial ID must resolve to match data.
    /// The event handlers below only start firing after this subscription step.
    /// </summary>
    public void Init(int tutorialID)
    {
        data = InterfaceStaticData.GetTutorialMatchData(tutorialID);
        isAutodrawUnitsActive = isAutodrawSpellsActive = data.rules.autoDraw;
        isVillageDamageEnabled = true;
        isManaGainEnabled = data.rules.manaGain;

        // Creates one runtime story per definition at the same index, so the stories array stays
        // in step with data.stories.
        stories = new TutorialStory[data.stories.Length];
        for (int i = 0; i < data.stories.Length; i++)
        {
            stories[i] = new TutorialStory(data.stories[i]);
        }

        InGameEvents.OnGameOver += OnGameOver;
        InGameEvents.OnManaTick += OnManaBarTick;
        InGameEvents.OnCannonAttack += OnTowerAttack;
        InGameEvents.OnTitanPowerUsed += OnUseTitanPower;
        InGameEvents.OnManaCrystalUsed += OnUseManaPotion;
        InGameEvents.OnOverchargeBegin += OnOvercharge;
        InGameEvents.OnOrbActivated += OnOrbActivated;
        InGameEvents.OnStartCaptureTower += OnCaptureTower;
        InGameEvents.OnUnitReachVillage += OnUnitReachVillage;
        InGameEvents.OnNotEnoughMana += OnNotEnoughMana;
        InGameEvents.OnLocalUnitBattleWon += OnLocalUnitBattleWon;

        isInitilized = true;
    }

    /// <summary>
    /// Starts the story clock so the OnTime triggers count from the start of the match, and lets
    /// Update start sending triggers.
    /// </summary>
    public void OnGameStart()
    {
        SetLastStoryActivityTime();
        isTutorialRunning = true;
    }

    // This should disable the behaviour of the AI opponen
    public bool IsAIDisabled()
    {
        // Returns true while any incomplete story has activeAI off, whether or not it is active
        // yet. For example, with story 0 done and story 3 still pending with activeAI false, the
        // AI stays off until story 3 completes.
        if (isTutorial)
        {
            for (int i = 0; i < stories.Length; i++)
            {
                if (!stories[i].isComplete && !stories[i].data.activeAI)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only Unit and Spell change a flag. Any other orb type is ignored.
    /// </summary>
    public void SetIsAutoDrawActive(OrbType orbType, bool toggleBool)
    {
        switch (orbType)
        {
            case OrbType.Unit: isAutodrawUnitsActive = toggleBool; break;
            case OrbType.Spell: isAutodrawSpellsActive = toggleBool; break;
        }
    }

    /// <summary>
    /// Orb types other than Unit and Spell always report auto-draw as on.
    /// </summary>
    public bool IsAutoDrawActive(OrbType orbType)
    {
        switch (orbType)
        {
            case OrbType.Unit: return isAutodrawUnitsActive;
            case OrbType.Spell: return isAutodrawSpellsActive;
        }

        return true;
    }

    public void SetIsVillageDamageEnabled(bool toggleBool)
    {
        isVillageDamageEnabled = toggleBool;
    }

    public void SetIsInteractable(bool isInteractable)
    {
        this.isInteractable = isInteractable;
    }

    /// <summary>
    /// Only the first active, incomplete story decides. An exclusiveLane of -1 allows every lane. A
    /// value of -2 allows a lane only while the local player has targeted enemy units on it. Any
    /// other value allows just that lane ID. If no story is active and incomplete, every lane is
    /// allowed.
    /// </summary>
    public bool IsLaneAllowed(int laneID)
    {
        if (!isTutorial)
            return true;

        for (int i = 0; i < stories.Length; i++)
        {
            if (stories[i].isActive && !stories[i].isComplete)
            {
                if (stories[i].data.exclusiveLane == -1)
                    return true;
                if (stories[i].data.exclusiveLane == -2)
                    return Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, PlayerTargetType.Enemy, laneID, false, false, LaneTargetType.Targeted).Count > 0;
                else
                    return stories[i].data.exclusiveLane == laneID;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the orbID of the first LimitUnitOrbs or LimitSpellOrbs action that matches the orb
    /// type, searching every active, incomplete story in order. It returns -1 when nothing limits
    /// that type or when this is not a tutorial.
    /// </summary>
    public int IsOrbTypeLimited(OrbType orbType)
    {
        if (!isTutorial)
            return -1;

        for (int i = 0; i < stories.Length; i++)
        {
            if (stories[i].isActive && !stories[i].isComplete)
            {
                for (int a = 0; a < stories[i].data.actions.Length; a++)
                {
                    if (orbType == OrbType.Unit && stories[i].data.actions[a].action == TutorialStoryActionData.TutorialActionType.LimitUnitOrbs)
                        return stories[i].data.actions[a].unit.orbID;
                    if (orbType == OrbType.Spell && stories[i].data.actions[a].action == TutorialStoryActionData.TutorialActionType.LimitSpellOrbs)
                        return stories[i].data.actions[a].spell.orbID;
                }
            }
        }

        return -1;
    }

	/// <summary>
	/// True if any active, incomplete story lists the action type. Stories that are pending or
	/// complete do not count.
	/// </summary>
	public bool HasAction(TutorialStoryActionData.TutorialActionType actionType)
	{
		if (!isTutorial)
			return false;
		
		for (int i = 0; i < stories.Length; i++)
		{
			if (stories[i].isActive && !stories[i].isComplete)
			{
				for (int a = 0; a < stories[i].data.actions.Length; a++)
				{
					if (stories[i].data.actions[a].action == actionType)
						return true;
				}
			}
		}

		return false;
	}

    public void SetLastStoryActivityTime()
    {
        // Uses unscaled time, so the clock keeps running while a story has set Time.timeScale to
        // 0.
        lastStoryActivityTime = Time.unscaledTime;
    }

    /// <summary>
    /// Counts over the LaneManager lane controllers and checks each index with
    /// IsLaneCapturedOrAboutTo.
    /// </summary>
    public int NumberOfCapturedOrAboutTo()
    {
        int res = 0;
        for (int i = 0; i < LaneManager.instance.laneControllers.Length; i++)
        {
            if (IsLaneCapturedOrAboutTo(i))
                res++;
        }

        return res;
    }

    /// <summary>
    /// A lane counts as soon as any friendly targeted unit on it has not passed the capture point.
    /// Otherwise the answer is whether the local player owns the cannon at the same index as the
    /// lane.
    /// </summary>
    public bool IsLaneCapturedOrAboutTo(int laneID)
    {
        bool isOwned = Singleton<CannonManager>.instance.cannons[laneID].cannonOwner == PlayerManager.GetLocalPlayer();
        List<UnitController> units = Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, PlayerTargetType.Friendly, laneID, false, false, LaneTargetType.Targeted);
        for (int a = 0; a < units.Count; a++)
        {
            if (!units[a].hasPassedCapturePoint)
                return true;
        }

        return isOwned;
    }

    public void SetIsManaGainEnabled(bool value)
    {
        isManaGainEnabled = value;
    }

    /// <summary>
    /// Returns the spawnTime of the first limit action of either orb type among the active,
    /// incomplete stories, or 0 if there is none. Unlike the queries above it has no isTutorial
    /// check, so stories must already exist.
    /// </summary>
    public float GetLimitedOrbsSpawnTime()
    {
        for (int i = 0; i < stories.Length; i++)
        {
            if (stories[i].isActive && !stories[i].isComplete)
            {
                for (int a = 0; a < stories[i].data.actions.Length; a++)
                {
                    if (stories[i].data.actions[a].action == TutorialStoryActionData.TutorialActionType.LimitUnitOrbs ||
                        stories[i].data.actions[a].action == TutorialStoryActionData.TutorialActionType.LimitSpellOrbs)
                        return stories[i].data.actions[a].spawnTime;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Unsubscribes only if Init ran.
    /// </summary>
    void OnDisable()
    {
        if (isInitilized)
        {
            InGameEvents.OnGameOver -= OnGameOver;
            InGameEvents.OnManaTick -= OnManaBarTick;
            InGameEvents.OnCannonAttack -= OnTowerAttack;
            InGameEvents.OnTitanPowerUsed -= OnUseTitanPower;
            InGameEvents.OnManaCrystalUsed -= OnUseManaPotion;
            InGameEvents.OnOverchargeBegin -= OnOvercharge;
            InGameEvents.OnOrbActivated -= OnOrbActivated;
            InGameEvents.OnStartCaptureTower -= OnCaptureTower;
            InGameEvents.OnUnitReachVillage -= OnUnitReachVillage;
            InGameEvents.OnNotEnoughMana -= OnNotEnoughMana;
            InGameEvents.OnLocalUnitBattleWon -= OnLocalUnitBattleWon;
        }
    }

    /// <summary>
    /// Each frame it sends the OnClick, Instant and OnTime triggers, then runs ManualUpdate on the
    /// stories in order.
    /// </summary>
    void Update()
    {
        if (isTutorialRunning)
        {
            // A mouse release within 0.5 s of the last story change is ignored, so the same click
            // is not also counted by a story that has just changed.
            if (Input.GetMouseButtonUp(0) && Time.unscaledTime - lastStoryActivityTime > 0.5f)
                TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnClick);

            // Instant is sent every frame, so an instant story fires as soon as the chain reaches
            // it and its delay has passed.
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.Instant);
            // Sends the seconds since the last activity. For example, with a reset at 10.0 and the
            // time now 13.2, the value is 3.2, so a story whose appear.time is 3 activates.
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnTime, (float)(Time.unscaledTime - lastStoryActivityTime));

            // Unlike TriggerActiveStories, this loop stops only at an active, incomplete,
            // non-ongoing story. Pending stories still get ManualUpdate, but stories after a
            // blocking one are skipped for this frame.
            for (int i = 0; i < stories.Length; i++)
            {
                stories[i].ManualUpdate();

                if (stories[i].isActive && !stories[i].isComplete && !stories[i].data.isOngoing)
                    break;
            }
        }
    }

    void Awake()
    {
        isInteractable = true;
    }

    void OnCaptureTower(bool isLocalPlayer)
    {
        if (isLocalPlayer)
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnCaptureTower, 0);
    }

    void OnOvercharge(bool isLocalPlayer)
    {
        if (isLocalPlayer)
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnBeginOvercharge, 0);
    }

    /// <summary>
    /// Passes the local player's current Mana stat on every local mana tick. A story with
    /// appear.mana 5 activates once the mana reaches 5.
    /// </summary>
    void OnManaBarTick(bool isLocalPlayer)
    {
        if (isLocalPlayer)
        {
            int manaValue = PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.Mana);
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnManaValue, manaValue);
        }
    }

    /// <summary>
    /// The damage amount is not passed on. Only the fact that the local player's cannon attacked is
    /// sent as a trigger.
    /// </summary>
    void OnTowerAttack(bool isLocalPlayer, int damage)
    {
        if (isLocalPlayer)
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnCannonAttack, 0);
    }

    void OnUnitReachVillage(bool isLocalPlayer, int unitID, int damage)
    {
        if (isLocalPlayer)
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnEnterVillage, 0);
    }

    void OnNotEnoughMana(bool isLocalPlayer)
    {
        if (isLocalPlayer)
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnNotEnoughMana, 0);
    }

    void OnLocalUnitBattleWon(int unitID)
    {
    }

    void OnUseManaPotion(bool isLocalPlayer, bool free)
    {
        if (isLocalPlayer)
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnManaBundleActivated, 0);
    }

    void OnUseTitanPower(bool isLocalPlayer, bool free)
    {
        if (isLocalPlayer)
            TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnTitanPowerActivated, 0);
    }

    /// <summary>
    /// Local unit or spell activations map to OnSpawnUnit or OnCastSpell. When the opponent
    /// activates a unit orb, the health of the enemy units across all lanes is summed instead.
    /// </summary>
    void OnOrbActivated(bool isLocalPlayer, OrbType orbType, int orbID)
    {
        if (isLocalPlayer)
        {
            switch (orbType)
            {
                case OrbType.Unit:
                    TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnSpawnUnit, 0);
                    break;
                case OrbType.Spell:
                    TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnCastSpell, 0);
                    break;
            }
        }
        else
        {
            switch (orbType)
            {
                case OrbType.Unit:
                    int totalEnemyHP = 0;
                    List<UnitController> units = Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, PlayerTargetType.Enemy, 0, true, false, LaneTargetType.All);
                    for (int i = 0; i < units.Count; i++)
                    {
                        totalEnemyHP += units[i].health;
                    }

                    // For example, enemy units with 30 and 45 health give 75, and a story whose
                    // enemyHP is 50 fires because the check is strictly greater than.
                    TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType.OnEnemyTotalHP, totalEnemyHP);
                    break;
                case OrbType.Spell:
                    break;
            }
        }
    }

    void OnGameOver(GameResults gameResults)
    {
    }

    /// <summary>
    /// Walks the stories in order. Each incomplete story gets the trigger only if enough unscaled
    /// time has passed since the last activity to cover that story's delay. An event that comes too
    /// early is dropped, not queued.
    /// </summary>
    void TriggerActiveStories(TutorialStoryTriggerData.TutorialTriggerType trigger, float value = 0)
    {
        for (int i = 0; i < stories.Length; i++)
        {
            if (!stories[i].isComplete)
            {
                // GetDelay returns the appear delay for a pending story and the disappear delay
                // for an active one. For example, with a delay of 2, a reset at 5.0 and an event
                // at 6.5, the 1.5 s gap is too short and the event is ignored.
                if (Time.unscaledTime - lastStoryActivityTime >= stories[i].GetDelay(trigger))
                {
                    // Only OnTime, OnManaValue and OnEnemyTotalHP use the value. Every other
                    // trigger type is matched by type alone.
                    switch (trigger)
                    {
                        case TutorialStoryTriggerData.TutorialTriggerType.OnTime:
                            stories[i].HandleTimeTrigger(value);
                            break;
                        case TutorialStoryTriggerData.TutorialTriggerType.OnManaValue:
                            stories[i].HandleManaValueTrigger(value);
                            break;
                        case TutorialStoryTriggerData.TutorialTriggerType.OnEnemyTotalHP:
                            stories[i].HandleEnemyTotalHP((int)value);
                            break;
                        default:
                            stories[i].HandleTrigger(trigger);
                            break;
                    }
                }
            }

            // An incomplete story that is not ongoing stops the walk whether or not it is active
            // yet, so later stories get no triggers until it completes. Ongoing stories let the
            // walk continue past them.
            if (!stories[i].data.isOngoing && !stories[i].isComplete)
                break;
        }
    }
}

/// <summary>
/// Editor-authored definition of one tutorial match. The localized getters carry JsonIgnore so
/// Newtonsoft.Json does not serialize them and only the string IDs are stored.
/// </summary>
public class TutorialMatchData : ITitanEditorDataObject, ILocalizedDataObject
{
    [Header("General")]
    public int ID;
    public String tutorialAINameStringID;
    public string referenceName = "Tutorial";

    [Header("Rules")]
    public TutorialRuleData rules = new TutorialRuleData();

    [Header("Storyboard")]
    public TutorialStoryData[] stories = new TutorialStoryData[0];

    [Header("UI Unlocks")]
    public TutorialUIUnlockData[] uiUnlockData = new TutorialUIUnlockData[0];

    [Header("Storyline Screen Text")]
    public String localizedTitleIdWon = String.Empty;
    public String localizedDescriptionIdWon = String.Empty;

    public String localizedTitleIdLost = String.Empty;
    public String localizedDescriptionIdLost = String.Empty;

    public void Init()
    { }


    public int titanEditorDataID { get { return ID; } }
    public string titanEditorDataName { get { return referenceName; } }
    [Newtonsoft.Json.JsonIgnore]
    public string tutorialAIName { get { return Strings.Get(tutorialAINameStringID); } }
    [Newtonsoft.Json.JsonIgnore]
    public String localizedTitleWon { get { return Strings.Get(localizedTitleIdWon); } }
    [Newtonsoft.Json.JsonIgnore]
    public String localizedDescriptionWon { get { return Strings.Get(localizedDescriptionIdWon); } }
    [Newtonsoft.Json.JsonIgnore]
    public String localizedTitleLost { get { return Strings.Get(localizedTitleIdLost); } }
    [Newtonsoft.Json.JsonIgnore]
    public String localizedDescriptionLost { get { return Strings.Get(localizedDescriptionIdLost); } }

    /// <summary>
    /// Fills each empty string ID with a key built from ID. For example, ID 3 gives "TUT_3_AI_NAME"
    /// and "STORYLINE_3_TITLE_WON". Any exception during that block is swallowed, and each story
    /// then builds its own keys from the match ID and its index.
    /// </summary>
    public void InitStrings()
    {
        try
        {
            tutorialAINameStringID = string.IsNullOrEmpty(tutorialAINameStringID) ? "TUT_" + ID + "_AI_NAME" : tutorialAINameStringID;
            localizedTitleIdWon = string.IsNullOrEmpty(localizedTitleIdWon) ? "STORYLINE_" + ID + "_TITLE_WON" : localizedTitleIdWon;
            localizedDescriptionIdWon = string.IsNullOrEmpty(localizedDescriptionIdWon) ? "STORYLINE_" + ID + "_DESCRIPTION_WON" : localizedDescriptionIdWon;
            localizedTitleIdLost = string.IsNullOrEmpty(localizedTitleIdLost) ? "STORYLINE_" + ID + "_TITLE_LOST" : localizedTitleIdLost;
            localizedDescriptionIdLost = string.IsNullOrEmpty(localizedDescriptionIdLost) ? "STORYLINE_" + ID + "_DESCRIPTION_LOST" : localizedDescriptionIdLost;
        }
        catch (Exception)
        {
        }

        for (int i = 0; i < stories.Length; i++)
        {
            stories[i].InitStrings(ID, i);
        }
    }
}

/// <summary>
/// Match rules with their editor defaults. In the controller's Init, autoDraw sets both auto-draw
/// flags and manaGain sets isManaGainEnabled.
/// </summary>
public class TutorialRuleData
{
    public bool isIntroMatch;
    public bool freeManaBundles;
    public bool freeTitanPowers;
    public bool restartOnFail;
    public int aiSkinID;
    public float difficulty;  
    public bool showVillageHP = true;
    public bool showManaBundle = true;
    public bool showTitanPower = true;
    public float dmgMarkerSize = 1;
    public bool manaGain = true;
    public bool surrenderAllowed = true;

    [Header("Player")]
    public TitanReference playerTitan = new TitanReference();
    public int playerHP = 100;
    public int playerStartMana = 7;
    public bool autoDraw = true;
    public UnitReference[] ancientUnits = new UnitReference[0];
    public UnitReference[] playerUnits = new UnitReference[0];
    public SpellReference[] playerSpells = new SpellReference[0];

    [Header("AI")]
    public TitanReference aiTitan = new TitanReference();
    public int aiHP = 100;
    public int aiStartMana = 7;
    public Vector2 aiSpawnTime;
    public UnitReference[] aiUnits = new UnitReference[0];
    public SpellReference[] aiSpells = new SpellReference[0];
}

/// <summary>
/// Runtime state of one story. It moves one way, from pending to active to complete, and
/// MarkComplete needs isActive, so a disappear trigger does nothing before the story has appeared.
/// </summary>
public class TutorialStory
{
    public TutorialStoryData data { get; private set; }
    public bool isActive { get; private set; }
    public bool isComplete { get; private set; }

    /// <summary>
    /// Adds up the unscaled seconds that pass while Time.timeScale is below 1, and extends the
    /// OnNotEnoughMana wait by that much. Nothing resets it.
    /// </summary>
    float maxWaitTimeDelay;

    public TutorialStory(TutorialStoryData data)
    {
        this.data = data;
    }

    /// <summary>
    /// Uses a strict comparison. With enemyHP 5, a total of 5 does nothing and a total of 6 fires.
    /// Because of the return, one call makes at most one change.
    /// </summary>
    public void HandleEnemyTotalHP(int totalEnemyHP)
    {
        if (!isActive && data.appear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnEnemyTotalHP && data.appear.enemyHP < totalEnemyHP)
        {
            MarkActive();
            return;
        }
        if (!isComplete && data.disappear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnEnemyTotalHP && data.disappear.enemyHP < totalEnemyHP)
        {
            MarkComplete();
            return;
        }
    }

    /// <summary>
    /// Inclusive comparison: with mana 5, a value of exactly 5 fires.
    /// </summary>
    public void HandleManaValueTrigger(float manaValue)
    {
        if (!isActive && data.appear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnManaValue && data.appear.mana <= manaValue)
        {
            MarkActive();
            return;
        }
        if (!isComplete && data.disappear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnManaValue && data.disappear.mana <= manaValue)
        {
            MarkComplete();
            return;
        }
    }

    /// <summary>
    /// A story whose trigger is OnNotEnoughMana also fires on the clock once the wait passes
    /// maxWaitTime plus maxWaitTimeDelay. For example, 20 plus 3 seconds of slowed time gives 23 s.
    /// After that, plain OnTime stories are checked against time.
    /// </summary>
    public void HandleTimeTrigger(float delay)
    {
        //Maxtime stuff

        if (!isActive && data.appear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnNotEnoughMana && delay >= data.appear.maxWaitTime + maxWaitTimeDelay)
        {
            MarkActive();
            return;
        }
        if (!isComplete && data.disappear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnNotEnoughMana && delay >= data.disappear.maxWaitTime + maxWaitTimeDelay)
        {
            MarkComplete();
            return;
        }
        //Normal time stuff

        if (!isActive && data.appear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnTime && delay >= data.appear.time)
        {
            MarkActive();
            return;
        }
        if (!isComplete && data.disappear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnTime && delay >= data.disappear.time)
        {
            MarkComplete();
            return;
        }
    }

    /// <summary>
    /// When appear and disappear use the same trigger, the first event activates the story and the
    /// next one completes it, because the return allows only one change per call.
    /// </summary>
    public void HandleTrigger(TutorialStoryTriggerData.TutorialTriggerType trigger)
    {

        if (!isActive && data.appear.trigger == trigger)
        {
            MarkActive();
            return;
        }

        if (!isComplete && data.disappear.trigger == trigger)
        {
            MarkComplete();
            return;
        }
    }

    /// <summary>
    /// Returns the delay of whichever change this trigger would make now, or 0 if the trigger
    /// matches neither. The delay is read for any trigger type, even those the editor filter does
    /// not list.
    /// </summary>
    public float GetDelay(TutorialStoryTriggerData.TutorialTriggerType triggerType)
    {
        if (!isActive && data.appear.trigger == triggerType)
        {
            return data.appear.delay;
        }

        if (!isComplete && data.disappear.trigger == triggerType)
        {
            return data.disappear.delay;
        }
        return 0;
    }

    public void ManualUpdate()
    {
        if (isActive && !isComplete)
        {
            // While this story is active, each SpawnEnemyUnit lane gets a new enemy whenever it
            // has none, one still spawning included. This keeps a target in place every frame
            // instead of spawning a fixed count.
            if (GetAction(TutorialStoryActionData.TutorialActionType.SpawnEnemyUnit) != null)
            {
                List<TutorialStoryActionData> actions = GetActions(TutorialStoryActionData.TutorialActionType.SpawnEnemyUnit);
                for (int i = 0; i < actions.Count; i++)
                {
                    if (Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, PlayerTargetType.Enemy, actions[i].laneID, false, false, LaneTargetType.Targeted).Count == 0)
                    {
                        // Lanes 0 to 2 are used as given. With -1 or -2, the lane is chosen by
                        // GetLaneIDWithMostUnits over the lanes returned by the capture-cannon or
                        // neutral-cannon helper. Any other value queues nothing. Units are queued
                        // for the opponent at network time plus 0.5 s.
                        if (actions[i].laneID >= 0 && actions[i].laneID < 3)
                            NetworkSingleTon<UnitNetworkController>.instance.QueueUnit(PlayerManager.GetLocalPlayer().opponent.playerID, actions[i].unit.orbID, actions[i].laneID, NetworkSingleTon<TimeManager>.instance.networkTime + 0.5f);
                        else if (actions[i].laneID == -1)
                            NetworkSingleTon<UnitNetworkController>.instance.QueueUnit(PlayerManager.GetLocalPlayer().opponent.playerID, actions[i].unit.orbID, CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Friendly, CoreGameTools.GetLaneWithCaptureCannons(PlayerTargetType.All, 1)), NetworkSingleTon<TimeManager>.instance.networkTime + 0.5f);
                        else if (actions[i].laneID == -2)
                            NetworkSingleTon<UnitNetworkController>.instance.QueueUnit(PlayerManager.GetLocalPlayer().opponent.playerID, actions[i].unit.orbID, CoreGameTools.GetLaneIDWithMostUnits(PlayerTargetType.Friendly, CoreGameTools.GetLaneWithNeutralCannons(2)), NetworkSingleTon<TimeManager>.instance.networkTime + 0.5f);
                    }
                }
            }
        }

        // This runs for every story that Update reaches, pending ones included, so their
        // OnNotEnoughMana wait also grows while time is slowed.
        if (Time.timeScale < 1)
            maxWaitTimeDelay += Time.unscaledDeltaTime;
    }

    /// <summary>
    /// Runs the actions first, then applies the time scale, interactability and UI focus. The focus
    /// is told whether a click dismisses this story. A non-ongoing story resets the activity clock,
    /// so OnTime values and delays count from this moment.
    /// </summary>
    void MarkActive()
    {
        if (!isActive)
        {
            isActive = true;
            ExecuteActions();
            SetTimeScale(data.timeScale);
            Singleton<CoreGameTutorialController>.instance.SetIsInteractable(data.isInteractable);
            Singleton<UICoreGameTutorialController>.instance.SetFocus(data.focus, data.focusText, 
                data.disappear.trigger == TutorialStoryTriggerData.TutorialTriggerType.OnClick, data.textBoxVertOffset, data.handToLocal);

            if (!data.isOngoing)
				Singleton<CoreGameTutorialController>.instance.SetLastStoryActivityTime();
        }
    }

    /// <summary>
    /// Always sets the time scale back to 1 and removes the focus, then plays any titan animations
    /// marked onDissapear.
    /// </summary>
    void MarkComplete()
    {
        if (isActive && !isComplete)
        {
            isComplete = true;
            SetTimeScale(1);
            Singleton<UICoreGameTutorialController>.instance.RemoveFocus();
            if (!data.isOngoing)
                Singleton<CoreGameTutorialController>.instance.SetLastStoryActivityTime();
            TriggerTitanAnimation();
        }
    }

    /// <summary>
    /// Sets the global Time.timeScale. A value of 0 pauses all audio and resets the camera shake
    /// position, and any other value resumes audio.
    /// </summary>
    void SetTimeScale(float timeScale)
    {
        if (timeScale == 0)
        {
            Singleton<TitanAudioManager>.instance.player.PauseAll(true);
            Singleton<InGameCameraController>.instance.ResetShakePosition();
        }
        else
            Singleton<TitanAudioManager>.instance.player.ResumeAll();
        Time.timeScale = timeScale;
    }

    /// <summary>
    /// Runs the actions once, in order, when the story activates. SpawnEnemyUnit is handled every
    /// frame in ManualUpdate, and the limit actions are read through the controller queries. Types
    /// not listed here do nothing at activation.
    /// </summary>
    void ExecuteActions()
    {
        for (int i = 0; i < data.actions.Length; i++)
        {
            switch (data.actions[i].action)
            {
                case TutorialStoryActionData.TutorialActionType.SpawnUnitOrb:
                    NetworkSingleTon<OrbNetworkManager>.instance.DrawTutorialOrb(PlayerManager.GetLocalPlayer().playerID, OrbType.Unit, data.actions[i].unit.orbID, 1, NetworkSingleTon<TimeManager>.instance.networkTime + 0.5f);
                    break;
                case TutorialStoryActionData.TutorialActionType.SpawnSpellOrb:
                    NetworkSingleTon<OrbNetworkManager>.instance.DrawTutorialOrb(PlayerManager.GetLocalPlayer().playerID, OrbType.Spell, data.actions[i].spell.orbID, 0, NetworkSingleTon<TimeManager>.instance.networkTime + 0.5f);
                    break;
                case TutorialStoryActionData.TutorialActionType.SpawnEnemyUnit:
                    break;
                case TutorialStoryActionData.TutorialActionType.ToggleUnitAutoDraw:
                    Singleton<CoreGameTutorialController>.instance.SetIsAutoDrawActive(OrbType.Unit, data.actions[i].enable);
                    break;
                case TutorialStoryActionData.TutorialActionType.ToggleSpellAutoDraw:
                    Singleton<CoreGameTutorialController>.instance.SetIsAutoDrawActive(OrbType.Spell, data.actions[i].enable);
                    break;
                case TutorialStoryActionData.TutorialActionType.EnableVillageDamage:
                    Singleton<CoreGameTutorialController>.instance.SetIsVillageDamageEnabled(true);
                    Singleton<UIPizzaHPController>.instance.AnimateIn();
                    break;
                case TutorialStoryActionData.TutorialActionType.DisabledVillageDamage:
                    Singleton<CoreGameTutorialController>.instance.SetIsVillageDamageEnabled(false);
                    Singleton<UIPizzaHPController>.instance.AnimateOut();
                    break;
                case TutorialStoryActionData.TutorialActionType.ShowManaBundle:
                    Singleton<UIGameController>.instance.manaPotionButton.AnimateIn(false);
                    break;
                case TutorialStoryActionData.TutorialActionType.ShowTitanPower:
                    Singleton<UIGameController>.instance.titanPowerButton.AnimateIn(false);
                    break;
                case TutorialStoryActionData.TutorialActionType.PlayTitanAnimation:
                    {
                        // Animations with onDissapear false play now. Those with it true wait for
                        // TriggerTitanAnimation when the story completes.
                        if (!data.actions[i].onDissapear)
                        {
                            var titanController = NetworkSingleTon<TitanManager>.instance.GetTitan(
                                                      data.actions[i].target == PlayerTargetType.Friendly ? 
                                                      PlayerManager.GetLocalPlayer() : PlayerManager.GetRemotePlayer());
                            titanController.TriggerAnimation(data.actions[i].animation);
                        }
                    }
                    break;
                case TutorialStoryActionData.TutorialActionType.ToggleManaGain:
                    Singleton<CoreGameTutorialController>.instance.SetIsManaGainEnabled(data.actions[i].enable);
                    break;
                case TutorialStoryActionData.TutorialActionType.ResetAIMana:
                    NetworkSingleTon<PlayerNetworkController>.instance.SetStatValue(PlayerManager.GetAIPlayer().playerID, 0, PlayerStatType.Mana, -1, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the first matching action or null. ManualUpdate uses it as an existence check before
    /// building the full list.
    /// </summary>
    TutorialStoryActionData GetAction(TutorialStoryActionData.TutorialActionType actionType)
    {
        for (int i = 0; i < data.actions.Length; i++)
        {
            if (data.actions[i].action == actionType)
                return data.actions[i];
        }

        return null;
    }

    List<TutorialStoryActionData> GetActions(TutorialStoryActionData.TutorialActionType actionType)
    {
        List<TutorialStoryActionData> res = new List<TutorialStoryActionData>();
        for (int i = 0; i < data.actions.Length; i++)
        {
            if (data.actions[i].action == actionType)
                res.Add(data.actions[i]);
        }

        return res;
    }

    void TriggerTitanAnimation()
    {
        for (int i = 0; i < data.actions.Length; i++)
        {
            if (data.actions[i].action == TutorialStoryActionData.TutorialActionType.PlayTitanAnimation && data.actions[i].onDissapear)
            {
                var titanController = NetworkSingleTon<TitanManager>.instance.GetTitan(
                                          data.actions[i].target == PlayerTargetType.Friendly ? 
                                          PlayerManager.GetLocalPlayer() : PlayerManager.GetRemotePlayer());
                titanController.TriggerAnimation(data.actions[i].animation);
            }
        }
    }
}

/// <summary>
/// One configured story action. Each GenericTitanEditorFilter lists the action types for which the
/// field below it applies.
/// </summary>
public class TutorialStoryActionData
{
    public enum TutorialActionType
    {
        None,
        SpawnUnitOrb,
        SpawnSpellOrb,
        SpawnEnemyUnit,
        ToggleUnitAutoDraw,
        ToggleSpellAutoDraw,
        EnableVillageDamage,
        DisabledVillageDamage,
        ShowManaBundle,
        ShowTitanPower,
        PlayTitanAnimation,
        LimitUnitOrbs,
        LimitSpellOrbs,
        OnlySpawnOnUncaptured,
        ToggleManaGain,
		AbortRandomHitSpells,
        ResetAIMana,

    }

    public TutorialActionType action;

    [GenericTitanEditorFilter((int)TutorialActionType.SpawnUnitOrb, (int)TutorialActionType.SpawnEnemyUnit, (int)TutorialActionType.LimitUnitOrbs)]
    public UnitReference unit = new UnitReference();
    [GenericTitanEditorFilter((int)TutorialActionType.SpawnSpellOrb, (int)TutorialActionType.LimitSpellOrbs)]
    public SpellReference spell = new SpellReference();
    [GenericTitanEditorFilter((int)TutorialActionType.SpawnEnemyUnit)]
    public int laneID = -1;

    [GenericTitanEditorFilter((int)TutorialActionType.PlayTitanAnimation)]
    public PlayerTargetType target = PlayerTargetType.Friendly;
    [GenericTitanEditorFilter((int)TutorialActionType.PlayTitanAnimation)]
    public TitanState animation = TitanState.ReactionPositive;
    [GenericTitanEditorFilter((int)TutorialActionType.PlayTitanAnimation)]
    public bool onDissapear = true;

    [GenericTitanEditorFilter((int)TutorialActionType.ToggleUnitAutoDraw, (int)TutorialActionType.ToggleSpellAutoDraw, (int)TutorialActionType.ToggleManaGain)]
    public bool enable = true;

    [GenericTitanEditorFilter((int)TutorialActionType.LimitUnitOrbs, (int)TutorialActionType.LimitSpellOrbs)]
    public float spawnTime = 1f;
}

/// <summary>
/// One appear or disappear condition. The trigger type chooses which of the fields below
/// TutorialStory compares against.
/// </summary>
public class TutorialStoryTriggerData
{
    public enum TutorialTriggerType
    {
        Instant,
        OnTime,
        OnClick,
        OnCaptureTower,
        OnCannonAttack,
        OnBeginOvercharge,
        OnBattle,
        OnEnterVillage,
        OnSpawnUnit,
        OnCastSpell,
        OnManaValue,
        OnNotEnoughMana,
        OnEnemyTotalHP,
        OnManaBundleActivated,
        OnTitanPowerActivated
    }

    public TutorialTriggerType trigger;

    /// <summary>
    /// GetDelay reads this for any trigger type, and TriggerActiveStories holds the matching event
    /// back until this much unscaled time has passed since the last activity.
    /// </summary>
    [GenericTitanEditorFilter((int)TutorialTriggerType.OnCannonAttack, (int)TutorialTriggerType.OnCaptureTower, (int)TutorialTriggerType.OnBeginOvercharge, (int)TutorialTriggerType.OnNotEnoughMana, (int)TutorialTriggerType.OnEnemyTotalHP)]
    public float delay;
    [GenericTitanEditorFilter((int)TutorialTriggerType.OnTime)]
    public float time = 1;
    [GenericTitanEditorFilter((int)TutorialTriggerType.OnManaValue)]
    public int mana = 5;
    [GenericTitanEditorFilter((int)TutorialTriggerType.OnEnemyTotalHP)]
    public int enemyHP = 5;
    [GenericTitanEditorFilter((int)TutorialTriggerType.OnNotEnoughMana)]
    public int maxWaitTime = 20;

    public TutorialStoryTriggerData()
    {

    }

    public TutorialStoryTriggerData(TutorialTriggerType trigger)
    {
        this.trigger = trigger;
    }
}

/// <summary>
/// GetSelected returns the first tip ID, or null when the list is empty.
/// </summary>
[Serializable]
public class TutorialUIUnlockData
{
	public List<String> tipsIDs = new List<String>();

    public TutorialUIUnlockData() { }

    public String GetSelected()
    {
        return tipsIDs.Count > 0 ? tipsIDs[0] : null;
    }
}

/// <summary>
/// Attribute whose int values are enum members cast to int. IsDefined does a linear search and
/// returns false when no values were given.
/// </summary>
public class GenericTitanEditorFilter : System.Attribute
{
    public int[] values { get; private set; }

    public GenericTitanEditorFilter(params int[] values)
    {
        this.values = values;
    }

    public bool IsDefined(int value)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] == value)
                return true;
        }

        return false;
    }
}
