// TEMPORARY (flow cluster): declarations of other clusters' classes that the match flow needs to
// compile, as src's callers use them. The lead deletes this file at merge; the real ones take over.
using System;
using System.Collections.Generic;
using UnityEngine;

// ---- data cluster ----
public enum OrbType { Unit, Spell }
public enum PlayerTargetType { None, Friendly, Enemy, All }
public enum LaneTargetType { None, Targeted, All }
public enum StatBlendMode { Add, Multiply }
public enum DestructibleStatType { None, Health, Damage, AttackSpeed, MovementSpeed, Range, VillageDamage, ManaCost, ManaPrAttack, HeadCount }
public interface IOrbData
{
    OrbType orbType { get; }
    int orbID { get; }
    int orbCost { get; }
    int orbRarity { get; }
    bool orbIsAncient { get; }
}
public interface ITitanEditorDataObject
{
    int titanEditorDataID { get; }
    string titanEditorDataName { get; }
}
public interface ILocalizedDataObject
{
    void InitStrings();
}
public enum SkinChangeVFXIntensity { None, FlashColorOnly, FlashColorAndParticles }
public enum SpellVisualEffectType { None, Hex, FreezeImpact, Heal, GeniePower }
public enum GameCurrencyConstants { Gold, Token }
public enum ConsumableConstants { ManaCharge, PowerCharge, BattlePointBoost, ExperienceBoost }
public enum UpgradeablesConstants { HitPoints, Mana, PowerChargeCapacity, ManaChargeCapacity }
public enum SpellPropagationType { LaneCondition, RollOut }
public class UpgradeablesConstantsProperties
{
    public int upgradeMultipliers;
    public int startingUpgradeConstant;
    public List<Dictionary<GameCurrencyConstants, int>> prices;
}
public class CoreGameSettingsData
{
    public int startingMana;
    public float manaRegenTime;
    public int manaPotionEffect;
    public float manaPotionCoolDown;
    public float titanPowerCoolDown;
    public float firstOrbCoolDown;
    public float unitOrbCoolDown;
    public float spellOrbCoolDown;
    public Vector2 ancientSeed;
    public Vector4 VillageDamageStages;
    public AIProfileData[] aiProfiles;
    public Vector2 hesitationRangeInSecs;
    public float generalEmoteChance;
}
public class MetaGameData
{
    public GeneralData generalData;
    public Dictionary<UpgradeablesConstants, UpgradeablesConstantsProperties> UpgradeablesProperties;
    public class GeneralData
    {
        public int MaxManaChargesPerGame;
        public int MaxPowerChargesPerGame;
    }
}
public static class InterfaceStaticData
{
    public static CoreGameSettingsData gameSettings { get { throw null; } }
    public static MetaGameData metaGameSettings { get { throw null; } }
    public static TitanData[] titans { get { throw null; } }
    public static TutorialMatchData[] tutorialMatches { get { throw null; } }
    public static TitanData GetTitanData(int titanID) { throw null; }
    public static List<TitanData> GetAllTitanData(bool includeDevTitans) { throw null; }
    public static UnitData GetUnitData(int unitID) { throw null; }
    public static SpellData GetSpellData(int spellID) { throw null; }
    public static IOrbData GetOrbData(OrbType orbType, int orbID) { throw null; }
    public static List<UnitData> GetAncientUnits(bool includeDevAncients) { throw null; }
}
public class UnitSpellData : SpellData
{
    public PlayerTargetType playerTarget;
    public LaneTargetType lanes;
    public bool requiresTargets;
    public SpellPropagation propagation;
    public override float GetDuration() { throw null; }
    public bool HasEffect<T>() where T : SpellEffect { throw null; }
    public bool HasStatChangeEffect(DestructibleStatType statType) { throw null; }
    public class SpellPropagation
    {
        public SpellPropagationType type;
    }
}
public class CannonSpellData : SpellData
{
    public override float GetDuration() { throw null; }
}

// ---- infra ----
public static class Globals
{
    public static bool devMode;
}
public static class ExtensionMethods
{
    public static void LogError(this string message, UnityEngine.Object context = null) { throw null; }
}

// ---- UI framework and boot (issue 5) ----
public class GameManager : MonoBehaviour
{
    public static GameManager instance { get { throw null; } }
    public Profile PlayerProfile { get { throw null; } }
    public class Profile
    {
        public ProfileModel Model { get { throw null; } }
        public void UseConsumable(ConsumableConstants consumable) { throw null; }
    }
    public class ProfileModel
    {
        public int LostStreak { get { throw null; } }
    }
}

// ---- HUD (issue 8) ----
public class UIGameController : Lanveren<UIGameController>
{
    public UIEmotesPanelController emotesPanel;
    public MonoBehaviour manaPotionButton;
    public MonoBehaviour titanPowerButton;
}
public class UIDevOrbPanelController : Lanveren<UIDevOrbPanelController>
{
    public void Init(PlayerController player) { throw null; }
}
public static class InterfaceIngameUI
{
    public static void SpawnOrbInOrbPanel(Orb orb, int handIndex, double readyTime) { throw null; }
    public static void CoolDownManaButton(double readyTime, int charges, bool updateCharges) { throw null; }
    public static void CoolDownTitanPowerButton(double readyTime, int charges, bool updateCharges) { throw null; }
    public static void SetVillageHealthBar(int health, int maxHealth, bool isLocalPlayer, bool isInit) { throw null; }
    public static void ShowVillageHitMarker(bool isLocalPlayer, int laneID, int delta) { throw null; }
    public static void ActivateManaCrystal() { throw null; }
}

// ---- units cluster (issue 7) ----
public enum UnitState { None, Idle, Move, Attack, Capturing, Fortifying }
public enum LaneDominance { Empty, Neutral, Dominated, Outnumbered }
public interface IDestructibleController
{
    int laneID { get; }
    int unitID { get; }
}
public class DestructibleStats
{
    public float GetStatValue(DestructibleStatType statType, bool withModifiers = true) { throw null; }
}
public class UnitAbilityController : MonoBehaviour
{
    public bool HasAbilityEffect(Type effectType) { throw null; }
}
public abstract class SpellEffectMove : SpellEffect { }
public abstract class SpellEffectSpellShield : SpellEffect { }
public abstract class SpellEffectFreeze : SpellEffect { }
public abstract class SpellEffectRoots : SpellEffect { }
public class CannonManager : Lanveren<CannonManager>
{
    public CannonController[] cannons { get { throw null; } }
    public CannonController GetCannon(byte laneID) { throw null; }
    public void ToggleCannonVisuals(bool show) { throw null; }
}
public class SpellManager : Lanveren<SpellManager>
{
    public List<SpellObjectController> GetSpellControllers(int laneID) { throw null; }
}
public abstract class AbilityEffect
{
}
public class UnitController : Poolable, IDestructibleController
{
    public int playerID { get { throw null; } }
    public PlayerController player { get { throw null; } }
    public int unitID { get { throw null; } }
    public int laneID { get { throw null; } }
    public LaneController lane { get { throw null; } }
    public float laneT { get { throw null; } }
    public int health { get { throw null; } }
    public UnitState state { get { throw null; } }
    public bool hasPassedCapturePoint { get { throw null; } }
    public DestructibleConditionController conditions { get { throw null; } }
    public DestructibleStats stats { get { throw null; } }
    public UnitAbilityController abilityController { get { throw null; } }
}
public class CannonController : MonoBehaviour
{
    public PlayerController cannonOwner { get { throw null; } }
}
public class ConditionController : MonoBehaviour
{
    protected List<DestructibleCondition> conditions;
    public void Init() { throw null; }
    public void ManualUpdate() { throw null; }
    public void AddCondition(DestructibleCondition condition) { throw null; }
    public List<DestructibleCondition> GetAllConditions() { throw null; }
    public virtual T GetCondition<T>() where T : DestructibleCondition { throw null; }
    public virtual List<T> GetConditions<T>() where T : DestructibleCondition { throw null; }
    public virtual DestructibleCondition GetCondition(Type conditionType) { throw null; }
}

// ---- VFX / audio cluster (issue 14) ----
public class InGameCameraController : Lanveren<InGameCameraController>
{
    public void Shake(float amount, float duration, float delay) { throw null; }
}
public static class TitanAudioManager
{
    public static CoreGameAudio GetCoreGameAudio() { throw null; }
    public class CoreGameAudio
    {
        public Sound manaPotion;
        public Sound islandSwooshIn;
    }
    public class Sound
    {
        public void Play(float pan = 0) { throw null; }
    }
}
namespace AssetBundles
{
    public class UnityAssetBundleManager : Lanveren<UnityAssetBundleManager>
    {
        public AssetBundleLoadAssetOperation LoadAssetAsync(string bundleName, string assetName, Type type) { throw null; }
    }
}
public class BaseModelController : MonoBehaviour
{
    protected PlayerGameSettings mySettings;
    public GameObject model;
    public virtual void Init(PlayerGameSettings settings) { throw null; }
    protected virtual void SetModelOrientation() { throw null; }
}
public class LaneVFXController : MonoBehaviour
{
    public void Init(LaneController lane) { throw null; }
    public void ManualUpdate() { throw null; }
}
public class IslandImpactFX : MonoBehaviour
{
    public void ShowImpact() { throw null; }
}
