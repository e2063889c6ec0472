/*
 * Acts as a static event hub for the match: code that detects something calls a raiser method, and
 * any listener subscribes to the matching event, with no reference between the two sides. Each
 * raiser tests its event for null before invoking it, so raising with no subscribers does nothing
 * instead of throwing. Because the events are static they live as long as the app, so a listener
 * must unsubscribe itself; a subscription left behind keeps its target reachable and is called
 * whenever the event is raised again.
 */
using System;

/// <summary>
/// The match's events. Each OnX event is raised through its raiser X; the bool argument tells
/// whether the event belongs to the local player.
/// </summary>
public static class InGameEvents
{
    public static event Action OnGameStarted;
    public static event Action<GameResults> OnGameOver;
    public static event Action ShowGameOverScreen;
    public static event Action OnGameOverScreenShown;
    public static event Action ReturnToMainMenu;

    public static event Action<bool, OrbType, int> OnOrbActivated;
    /// <summary>
    /// A change of -50 on lane 2 arrives as (isLocal, -50, 2): HealthChange passes delta before
    /// laneID, so a listener's second int is the amount and its third the lane.
    /// </summary>
    public static event Action<bool, int, int> OnHealthChange;
    public static event Action<bool> OnManaTick;
    public static event Action<bool> OnNotEnoughMana;
    /// <summary>
    /// The second bool of these two events is the raiser's free flag, not another player flag.
    /// </summary>
    public static event Action<bool, bool> OnManaCrystalUsed;
    public static event Action<bool, bool> OnTitanPowerUsed;

    public static event Action<bool> OnStartCaptureTower;
    /// <summary>
    /// The int is a unit ID for OnCaptureCannon but a damage amount for OnCannonAttack, so handlers
    /// of the same shape are not interchangeable.
    /// </summary>
    public static event Action<bool, int> OnCaptureCannon;
    public static event Action<bool, int> OnCannonAttack;
    public static event Action<bool> OnOverchargeBegin;

    /// <summary>
    /// The two ints are, in order: spell ID then amount; unit ID then damage; unit ID then damage.
    /// </summary>
    public static event Action<bool, int, int> OnSpellStatChange;
    public static event Action<bool, int, int> OnUnitReachVillage;
    public static event Action<bool, int, int> OnUnitDealDamage;
    public static event Action<int> OnLocalUnitBattleWon;

    public static event Action<int> OnEmoteReceived;

    /// <summary>
    /// Handlers run synchronously on the raiser's thread in subscription order, and an exception
    /// thrown by one skips the rest and propagates to the caller of the raiser.
    /// </summary>
    public static void GameStarted() { if (OnGameStarted != null) OnGameStarted(); }
    public static void GameOver(GameResults results) { if (OnGameOver != null) OnGameOver(results); }
    public static void TriggerShowGameOverScreen() { if (ShowGameOverScreen != null) ShowGameOverScreen(); }
    public static void TriggerOnGameOverScreenShown() { if (OnGameOverScreenShown != null) OnGameOverScreenShown(); }

    public static void OrbActivated(bool isLocalPlayer, OrbType orbType, int orbID) { if (OnOrbActivated != null) OnOrbActivated(isLocalPlayer, orbType, orbID); }
    public static void HealthChange(bool isLocalPlayer, int delta, int laneID) { if (OnHealthChange != null) OnHealthChange(isLocalPlayer, delta, laneID); }
    public static void ManaTick(bool isLocalPlayer) { if (OnManaTick != null) OnManaTick(isLocalPlayer); }
    public static void NotEnoughMana(bool isLocalPlayer) { if (OnNotEnoughMana != null) OnNotEnoughMana(isLocalPlayer); }
    public static void ManaCrystalUsed(bool isLocalPlayer, bool free) { if (OnManaCrystalUsed != null) OnManaCrystalUsed(isLocalPlayer, free); }
    public static void TitanPowerUsed(bool isLocalPlayer, bool free) { if (OnTitanPowerUsed != null) OnTitanPowerUsed(isLocalPlayer, free); }

    public static void StartCaptureTower(bool isLocalPlayer) { if (OnStartCaptureTower != null) OnStartCaptureTower(isLocalPlayer); }
    public static void CaptureCannon(bool isLocalPlayer, int unitID) { if (OnCaptureCannon != null) OnCaptureCannon(isLocalPlayer, unitID); }
    public static void CannonAttack(bool isLocalPlayer, int damage) { if (OnCannonAttack != null) OnCannonAttack(isLocalPlayer, damage); }
    public static void OverchargeBegin(bool isLocalPlayer) { if (OnOverchargeBegin != null) OnOverchargeBegin(isLocalPlayer); }

    public static void SpellStatChange(bool isLocalPlayer, int spellID, int amount) { if (OnSpellStatChange != null) OnSpellStatChange(isLocalPlayer, spellID, amount); }
    public static void UnitReachVillage(bool isLocalPlayer, int unitID, int damage) { if (OnUnitReachVillage != null) OnUnitReachVillage(isLocalPlayer, unitID, damage); }
    public static void UnitDealDamage(bool isLocalPlayer, int unitID, int damage) { if (OnUnitDealDamage != null) OnUnitDealDamage(isLocalPlayer, unitID, damage); }
    public static void LocalUnitBattleWon(int unitID) { if (OnLocalUnitBattleWon != null) OnLocalUnitBattleWon(unitID); }

    public static void EmoteReceived(int emoteID) { if (OnEmoteReceived != null) OnEmoteReceived(emoteID); }
}
