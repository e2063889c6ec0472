// TEMPORARY (HUD cluster, issue 8): declarations of other clusters' classes that the match HUD needs
// to compile, only the members it uses, as src's callers use them. Some stand for src files that do
// not compile yet (kept out of the build). The lead deletes this file at merge; the real ones take over.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ---- match flow (issue 6) ----
public class GameSceneController : Lanveren<GameSceneController>
{
    public bool isInSession { get { throw null; } }
    public bool isPaused { get { throw null; } }
}
public static class InGameEvents
{
    public static event Action OnGameStarted;
    public static event Action<GameResults> OnGameOver;
    public static void EmoteReceived(int emoteID) { throw null; }
}
public static class InterfaceIngame
{
    public static bool ActivateOrb(PlayerController player, int handIndex, OrbType orbType, int orbID, int laneID) { throw null; }
    public static void ActivateManaPotion() { throw null; }
    public static void ActivateTitanPower() { throw null; }
    public static bool HasTitanPowerTargets() { throw null; }
    public static SpellData GetLocalTitanPower() { throw null; }
    public static PlayerStatsEntity GetPlayerStat(PlayerStatType statType) { throw null; }
}
public class TimeManager : NetworkSingleTon<TimeManager>
{
    public double networkTime { get { throw null; } }
}
public class Orb
{
    public IOrbData data { get { throw null; } }
    public int orbID { get { throw null; } }
    public OrbType orbType { get { throw null; } }
    public int cost { get { throw null; } }
    public bool IsOrbAllowed(int laneID) { throw null; }
}
public enum PlayerStatType { Health, Mana, ManaPotion, TitanPower }
public class GameObjectPoolController : MonoBehaviour
{
    public bool IsPoolEmpty { get { throw null; } }
    public Poolable GetPoolable() { throw null; }
    public void PutBackPoolable(Poolable poolable) { throw null; }
}
public class DataLogger : Lanveren<DataLogger>
{
    public void LogEmoteEvent(int emoteID, int playerID) { throw null; }
}
public class GameResults
{
}
public class PlayerManager : MonoBehaviour
{
    public static PlayerController GetLocalPlayer() { throw null; }
    public static PlayerController GetRemotePlayer() { throw null; }
    public static PlayerController GetPlayer(int playerID) { throw null; }
}
public class PlayerController : MonoBehaviour
{
    public PlayerGameSettings settings { get { throw null; } }
    public int playerID { get { throw null; } }
    public bool isLocalPlayer { get { throw null; } }
    public bool isAI { get { throw null; } }
    public TitanData titanData { get { throw null; } }
    public PlayerStats stats { get { throw null; } }
}
public class PlayerGameSettings
{
    public float matchmakingRating { get { throw null; } }
    public bool isAI { get { throw null; } }
    public int numManaBundles { get { throw null; } }
    public int maxManaBundles { get { throw null; } }
    public int numTitanPowers { get { throw null; } }
    public int maxTitanPowers { get { throw null; } }
    public int aiMatchmakingRating { get { throw null; } }
}
public class PlayerStats
{
    public int GetStatValue(PlayerStatType statType) { throw null; }
    public PlayerStatsEntity GetStat(PlayerStatType statType) { throw null; }
}
public class PlayerStatsEntity
{
    public int InitialValue { get { throw null; } }
    public int CurrentValue { get { throw null; } }
    public Vector2 minMaxValue { get { throw null; } }
    public double lastUpdateTime { get { throw null; } }
}
public class PlayerNetworkController : NetworkSingleTon<PlayerNetworkController>
{
    public void SendEmote(int emoteID, int playerID) { throw null; }
}
public class ConnectionStatusController : NetworkSingleTon<ConnectionStatusController>
{
    public double lastTimeStatusReceived;
}
public class SceneryController : Lanveren<SceneryController>
{
    public GameObject[] laneHotspots;
}
public class LaneManager : MonoBehaviour
{
    public static LaneManager instance { get { throw null; } }
    public LaneController[] laneControllers { get { throw null; } }
}

// ---- static data (src files that wait for other clusters) ----
public static class InterfaceStaticData
{
    public static CoreGameSettingsData gameSettings { get { throw null; } }
    public static UnitData GetUnitData(int unitID) { throw null; }
    public static SpellData GetSpellData(int spellID) { throw null; }
}
public class TitanData
{
    public string referenceName;
    public SpellReference specialPower;
}
public class UnitData
{
    public float HpDotsOffsetY;
    public float HpDotsOffsetX;
}
public abstract class SpellData : IOrbData
{
    public OrbType orbType { get { throw null; } }
    public int orbID { get { throw null; } }
    public int orbCost { get { throw null; } }
    public int orbRarity { get { throw null; } }
    public string orbReferenceName { get { throw null; } }
    public bool orbIsAncient { get { throw null; } }
    public AIOrbData aiOrbData { get { throw null; } }
    public string localizedName { get { throw null; } }
    public string localizedDescription { get { throw null; } }
}
public class UnitSpellData : SpellData
{
    public PlayerTargetType playerTarget;
    public LaneTargetType lanes;
    public bool requiresTargets;
}
public class CannonSpellData : SpellData
{
}

// ---- units (issue 7) ----
public class UnitController : Poolable
{
    public PlayerController player { get { throw null; } }
    public int unitID { get { throw null; } }
    public string unitReferenceName { get { throw null; } }
    public UnitBehaviourController behaviourController { get { throw null; } }
    public UIUnitController uiUnitController { get { throw null; } }
}
public class UnitBehaviourController : MonoBehaviour
{
    public bool isUnderground { get { throw null; } }
}
public class UnitManager : Lanveren<UnitManager>
{
    public List<UnitController> GetUnits(int requestPlayerID, PlayerTargetType playerTargetType, int laneID, bool onlyActive = false, bool includeDying = false, LaneTargetType laneTargetType = LaneTargetType.Targeted) { throw null; }
}
public class LaneController : MonoBehaviour
{
    public float maxDistance { get { throw null; } }
    public Vector3 GetLanePosition(float d, bool isLocalPlayer) { throw null; }
}
public class CannonManager : Lanveren<CannonManager>
{
    public CannonController GetCannon(byte cannonNetworkID) { throw null; }
}
public class CannonController : MonoBehaviour
{
}
public class InGameCameraController : Lanveren<InGameCameraController>
{
}

// ---- VFX and audio (issue 14) ----
public class AudioClipData
{
    public void Play(float delay = 0f) { throw null; }
}
public class TitanAudioManager : Lanveren<TitanAudioManager>
{
    public static CoreGameAudio GetCoreGameAudio() { throw null; }
    public class CoreGameAudio
    {
        public AudioClipData orbBarSwooshIn, pickupOrb, orbHoverLane, chargesSlideIn, chargesManaPotionAdd,
            chargesTitanPowerAdd, chargesReturn, specialOrbsSwooshIn, specialOrbFill, manaPotionReady,
            titanPowerReady, noTargets, healthBarSwooshIn, startManaFillUp;
    }
}
namespace AssetBundles
{
    public class UnityAssetBundleManager : Lanveren<UnityAssetBundleManager>
    {
        public AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type) { throw null; }
    }
    public abstract class AssetBundleLoadAssetOperation : IEnumerator
    {
        public object Current { get { throw null; } }
        public bool MoveNext() { throw null; }
        public void Reset() { throw null; }
        public abstract T GetAsset<T>() where T : UnityEngine.Object;
    }
}

// ---- tutorial (later) ----
public class CoreGameTutorialController : Lanveren<CoreGameTutorialController>
{
    public TutorialMatchData data { get { throw null; } }
    public bool isTutorial { get { throw null; } }
    public bool isInteractable { get { throw null; } }
    public bool HasAction(TutorialStoryActionData.TutorialActionType actionType) { throw null; }
}
public class TutorialMatchData
{
    public TutorialRuleData rules;
}
public class TutorialRuleData
{
    public bool freeManaBundles;
    public bool freeTitanPowers;
    public bool showVillageHP;
    public bool showManaBundle;
    public bool showTitanPower;
    public float dmgMarkerSize;
}
public class TutorialStoryActionData
{
    public enum TutorialActionType { ShowManaBundle, ShowTitanPower }
}
