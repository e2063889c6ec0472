// TEMPORARY (units cluster, issue 7): declarations of other clusters' classes that the units,
// abilities, cannons and spells need to compile, as src's callers use them. Bodiless. The lead
// deletes this file at merge; the real ones take over.
using System;
using System.Collections.Generic;
using UnityEngine;

// ---- data cluster ----
public enum PlayerTargetType { None, Friendly, Enemy, All }
public enum LaneTargetType { None, Targeted, All }
public enum DestructibleStatType { None, Health, Damage, AttackSpeed, MovementSpeed, Range, VillageDamage, ManaCost, ManaPrAttack, HeadCount }
public enum StatBlendMode { Add, Multiply }
public enum UnitAttackType { Melee, NoAttack }
public enum UnitIntangiblenessType { None, Intangible }
public enum ProjectileType { Normal, Arrow, FireballGreen }
public enum PlayerStatType { Health, Mana, ManaPotion, TitanPower }
public class CoreGameSettingsData
{
    public float unitSpawnTime;
    public float cannonDamage;
    public float cannonAttackSpeed;
}
public static class InterfaceStaticData
{
    public static CoreGameSettingsData gameSettings { get { return default; } }
    public static UnitData GetUnitData(int unitID) { return default; }
    public static SpellData GetSpellData(int spellID) { return default; }
}
public class UnitSpellData : SpellData
{
    public PlayerTargetType playerTarget;
    public LaneTargetType lanes;
    public bool requiresTargets;
    public SpellPropagation propagation;
    public SpellEffect[] effects;
    public override float GetDuration() { return default; }
    public bool HasEffect<T>() where T : SpellEffect { return default; }
    public bool HasStatChangeEffect(DestructibleStatType statType) { return default; }
    public class SpellPropagation
    {
        public SpellPropagationType type;
        public float speed;
    }
}
public class CannonSpellData : SpellData
{
    public SpellEffect[] effects;
    public override float GetDuration() { return default; }
}

// ---- flow cluster (issue 6) ----
public class TimeManager : NetworkSingleTon<TimeManager>
{
    public double networkTime { get { return default; } }
}
public class TitanConnector : Lanveren<TitanConnector>
{
    public event Action OnGameEnded;
}
public class GameObjectPoolController : MonoBehaviour
{
    [SerializeField] private Poolable template;
    public bool isInitialized { get { return default; } }
    public void Init(Poolable template, bool isSceneObject) { }
    public bool IsPoolable<T>() where T : Poolable { return default; }
    public bool IsPoolable(Type type) { return default; }
    public Poolable GetPoolable() { return default; }
    public void PutBackPoolable(Poolable poolable) { }
}
public static class InGameEvents
{
    public static event Action<GameResults> OnGameOver;
    public static void StartCaptureTower(bool isLocalPlayer) { }
    public static void CaptureCannon(bool isLocalPlayer, int unitID) { }
    public static void CannonAttack(bool isLocalPlayer, int damage) { }
    public static void OverchargeBegin(bool isLocalPlayer) { }
    public static void SpellStatChange(bool isLocalPlayer, int spellID, int amount) { }
    public static void UnitReachVillage(bool isLocalPlayer, int unitID, int damage) { }
    public static void UnitDealDamage(bool isLocalPlayer, int unitID, int damage) { }
    public static void LocalUnitBattleWon(int unitID) { }
}
public static class CoreGameTools
{
    public static bool IsTargetPlayer(int requesterPlayerID, int targetPlayerID, PlayerTargetType playerTarget) { return default; }
    public static bool IsTargetPlayer(IDestructibleController requester, IDestructibleController target, PlayerTargetType playerTarget) { return default; }
    public static bool IsLaneTarget(int laneID, int targetLaneID, LaneTargetType laneTarget) { return default; }
    public static bool IsLaneTarget(LaneController lane, LaneController targetLane, LaneTargetType laneTarget) { return default; }
    public static void StatChange(AbilityEffect abilityEffect, UnitController target, DestructibleStatType statType, float amount, StatBlendMode blendMode, bool disable, float duration, PlayerTargetType aura, LaneTargetType auraLane, bool isPermanent, bool ignoreImmunity, bool ignoreConditionalStatImmunity) { }
}

// ---- infra cluster ----
public static class ExtensionMethods
{
    public static void SafeInvoke(this Action action) { }
    public static void SafeInvoke<T>(this Action<T> action, T arg) { }
    public static void SafeInvoke<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2) { }
    public static void LogError(this string message, UnityEngine.Object context = null) { }
}
public static class Globals
{
    public static bool devMode;
}

// ---- VFX / audio cluster (issue 14) ----
public class VFXController : MonoBehaviour
{
    public UnitController unitController { get { return default; } }
}
/// <summary>
/// The unit's condition effects: UnitController calls Init when the unit is spawned and
/// ManualUpdate each frame.
/// </summary>
public class UnitVFXController : VFXController
{
    public void Init(UnitController unitController) { }
    public void ManualUpdate() { }
}
public class AudioClipData
{
    public float delay;
    public void Play() { }
    public void Stop(float fadeTime = 0f, float delay = 0f) { }
}
public class SpellAudio
{
    public AudioClipData sustain;
    public AudioClipData termination;
}
public static class TitanAudioManager
{
    public static SpellAudio GetSpellAudio(int spellID) { return default; }
}
namespace AssetBundles
{
    public class UnityAssetBundleManager : Lanveren<UnityAssetBundleManager>
    {
        public AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type) { return default; }
    }
}
