// TEMPORARY (VFX / audio cluster, issue 14): declarations of other clusters' classes that the
// effects, titans, islands and audio need to compile, as src's callers use them. Bodiless. The
// lead deletes this file at merge; the real ones take over.
using System;
using System.Collections.Generic;
using UnityEngine;

// ---- units cluster (issue 7) ----
public interface IDestructibleController
{
    int laneID { get; }
    int unitID { get; }
    Transform GetTransform();
}
public enum UnitState { None, Idle, Move, Attack, Capturing, Fortifying }
public abstract class AbilityEffect
{
}
public class AbilityStatChange : AbilityEffect
{
    public PlayerTargetType aura;
    public LaneTargetType auraLaneTarget;
}
public class AbilityManaChange : AbilityEffect
{
    public int amount;
}
public class DestructibleStats
{
    public float GetStatValue(DestructibleStatType statType, bool withModifiers = true) { throw null; }
}
public class ConditionController : MonoBehaviour
{
    protected List<DestructibleCondition> conditions;
    public void Init() { throw null; }
    public List<DestructibleCondition> GetAllConditions() { throw null; }
    public virtual T GetCondition<T>() where T : DestructibleCondition { throw null; }
    public virtual List<T> GetConditions<T>() where T : DestructibleCondition { throw null; }
    public virtual DestructibleCondition GetCondition(Type conditionType) { throw null; }
    public void AddCondition(DestructibleCondition condition) { throw null; }
    public void ManualUpdate() { throw null; }
}
public class UnitController : Poolable, IDestructibleController
{
    public int playerID { get { throw null; } }
    public PlayerController player { get { throw null; } }
    public int unitID { get { throw null; } }
    public int laneID { get { throw null; } }
    public LaneController lane { get { throw null; } }
    public double attackStartTime { get { throw null; } }
    public float laneT { get { throw null; } set { throw null; } }
    public int health { get { throw null; } }
    public List<UnitTarget> targets { get { throw null; } }
    public UnitBehaviourController behaviourController { get { throw null; } }
    public DestructibleConditionController conditions { get { throw null; } }
    public DestructibleStats stats { get { throw null; } }
    public UnitAbilityController abilityController { get { throw null; } }
    public UnitAnimationController animationController { get { throw null; } }
    public UnitModelController modelController { get { throw null; } }
    public UnitVFXController vfxController { get { throw null; } }
    public UIUnitController uiUnitController { get { throw null; } }
    public event Action OnRemove;
    public event Action OnLaneChange;
    public void MoveInstantly(float laneT) { throw null; }
    public void UpdateUI() { throw null; }
    public void VisualImpact() { throw null; }
    public Transform GetTransform() { throw null; }
}
public class UnitAbilityController : MonoBehaviour
{
    public float GetNextTimedAbilityValue() { throw null; }
}
public class UnitAnimationController : MonoBehaviour
{
    protected UnitController unitController;
    protected Animation anim;
    protected float normalAttackSpeed;
    protected float normalRunSpeed;
    protected float attackOffset;
    protected UnitState state;
    protected bool triggerNextAnimation;
    protected bool hasCaptureIdle;
    public UnitImpactFlashController flashController;
    public virtual void Init(UnitController unitController) { throw null; }
    public virtual void SetNextAnimationState(UnitState newState) { throw null; }
    public virtual void TriggerNextAnimation() { throw null; }
    protected virtual void PlayAttackAnimation() { throw null; }
    public virtual void ConditionAdded(DestructibleCondition condition) { throw null; }
    public virtual void ConditionRemoved(DestructibleCondition condition) { throw null; }
    public virtual void Die() { throw null; }
    public virtual void OnRemove() { throw null; }
    public virtual void OnConverted() { throw null; }
    public virtual void OnTargetUnitKilled() { throw null; }
    public virtual double TriggerSpecificAnimation(string animationClipName) { throw null; }
    public Animation GetAnimationComponent() { throw null; }
    public void DoGetEatenAnimation(float delay) { throw null; }
    protected System.Collections.IEnumerator CoPlayAnimationAfterDelay(string clipName, float delay, float fadeLength) { throw null; }
}
public class ModelInfo : MonoBehaviour
{
    public Renderer mesh;
    public GenericUnitVisual genericUnitVisual;
    public void ResetScale() { throw null; }
    public void ResetScaleWithEasing() { throw null; }
}
public class UnitModelController : MonoBehaviour
{
    public ModelInfo activeModel { get { throw null; } }
    public Animation GetAnimationComponent() { throw null; }
}
public abstract class GenericUnitVisual : MonoBehaviour
{
    public abstract void Activate(UnitController unitController);
    public virtual void Play() { throw null; }
    public virtual void Stop() { throw null; }
}
public class SpellManager : Lanveren<SpellManager>
{
    public readonly int hashimpact;
    public event Action<int, int> spellAborted;
}
public class AbilityManager : Lanveren<AbilityManager>
{
    public void ResolveAbilities() { throw null; }
    public void RemoveAbilitiesForUnit(byte unitNetworkID) { throw null; }
}
public class CannonManager : Lanveren<CannonManager>
{
    public PlayerController overChargingPlayer { get { throw null; } }
    public void ToggleCannonVisuals(bool toggle) { throw null; }
}
public class LaneVFXController : VFXController
{
    public LaneController laneController { get { throw null; } }
    public void Init(LaneController laneController) { throw null; }
    public void ManualUpdate() { throw null; }
}
public enum DestructibleColliderType { Body, Range }
public class UnitManager : Lanveren<UnitManager>
{
    public List<UnitController> GetUnits(int requestPlayerID, PlayerTargetType playerTargetType, int laneID, bool onlyActive = false, bool includeDying = false, LaneTargetType laneTargetType = LaneTargetType.Targeted) { throw null; }
    public List<T> GetAuraConditions<T>(IDestructibleController target) where T : DestructibleCondition { throw null; }
    public List<DestructibleCondition> GetAuraConditions(Type conditionType, IDestructibleController target) { throw null; }
}
public enum LaneDominance { Empty, Neutral, Dominated, Outnumbered }
public class ProjectileController : Poolable
{
    public UnitController target { get { throw null; } }
}
public class InGameCameraController : Lanveren<InGameCameraController>
{
    public void Shake(float magnitude, float duration, float delay) { throw null; }
}

// ---- flow cluster (issue 6) ----
public enum TitanState { None, Idle, GameStart, GameStartAlt, Win, Lose, ManaPotion, ReactionNegative, ReactionPositive, SpellCast, Taunt, MenuIdle, Idle_Win, Idle_Lose }
public class TimeManager : NetworkSingleTon<TimeManager>
{
    public double networkTime { get { throw null; } }
}
public class GameObjectPoolController : MonoBehaviour
{
    public bool IsPoolable<T>() where T : Poolable { throw null; }
    public bool IsPoolable(Type type) { throw null; }
    public Poolable GetPoolable() { throw null; }
    public void PutBackPoolable(Poolable poolable) { throw null; }
}
public static class InGameEvents
{
    public static event Action OnGameStarted;
    public static event Action<GameResults> OnGameOver;
    public static event Action ReturnToMainMenu;
}
public class TitanConnector : Lanveren<TitanConnector>
{
    public enum TitanConnectorState { PlayingGame }
    public TitanConnectorState state { get { throw null; } }
}
public class GameSceneController : Lanveren<GameSceneController>
{
    public bool isGameEnded { get { throw null; } }
}
public static class CoreGameTools
{
    public static bool IsTargetPlayer(int requesterPlayerID, int targetPlayerID, PlayerTargetType playerTarget) { throw null; }
    public static bool IsTargetPlayer(IDestructibleController requester, IDestructibleController target, PlayerTargetType playerTarget) { throw null; }
    public static bool IsLaneTarget(int laneID, int targetLaneID, LaneTargetType laneTarget) { throw null; }
    public static List<UnitController> GetUnitsInFront(UnitController owner, List<UnitController> units) { throw null; }
}
public static class FFTools
{
    public static void ShuffleArray<T>(T[] array) { throw null; }
}

public class GameResults
{
}
public class PlayerController : MonoBehaviour
{
    public PlayerGameSettings settings { get { throw null; } }
    public int playerID { get { throw null; } }
    public bool isLocalPlayer { get { throw null; } }
    public bool isAI { get { throw null; } }
    public TitanData titanData { get { throw null; } }
}
public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance { get { throw null; } }
    public static PlayerController GetPlayer(int playerID) { throw null; }
    public static PlayerController GetLocalPlayer() { throw null; }
    public static PlayerController GetRemotePlayer() { throw null; }
    public static PlayerController GetAIPlayer() { throw null; }
    public static PlayerController GetOppositePlayer(PlayerController playerController) { throw null; }
}
public class IslandController : MonoBehaviour
{
    public IslandAnimationController animationController;
    public PlayerGameSettings settings;
    public Transform[] towerPivots;
    public bool isDone;
    public void Init(PlayerController player) { throw null; }
    public void OnGameInit() { throw null; }
    public void ShowSpawnAnticipationEffect(int laneID) { throw null; }
}
public class PlayerGameSettings
{
    public int playerID { get { throw null; } }
    public int titanID { get { throw null; } }
    public int titanSkinID { get { throw null; } }
    public int islandSkinID { get { throw null; } }
    public int ancientUnitUpgrade { get { throw null; } }
    public bool isLocalPlayer { get { throw null; } }
}

// ---- data cluster ----
public static class InterfaceStaticData
{
    public static TitanData GetTitanData(int titanID) { throw null; }
    public static UnitData GetUnitData(int unitID) { throw null; }
    public static SpellData GetSpellData(int spellID) { throw null; }
    public static bool isReady { get { throw null; } }
}

// ---- UI framework (issue 5) and HUD (issue 8) ----
public class UIController : MonoBehaviour
{
    public static UIController instance { get { throw null; } }
}
public class UIGameController : Lanveren<UIGameController>
{
}
public class UIUnitController : MonoBehaviour
{
}
public class UIMappings
{
    public class KAssetManager
    {
        public static void GetAssets(Action<KAssetManager> start, Action finish = null) { throw null; }
        public void GetTitanPrefabAsync(TitanData titanData, Action<TitanSkinController> callback, bool enableTempCache = false) { throw null; }
    }
}
public class UnitSpellData : SpellData
{
    public PlayerTargetType playerTarget;
    public override float GetDuration() { throw null; }
    public bool HasEffect<T>() where T : SpellEffect { throw null; }
}
public abstract class SpellEffectMove : SpellEffect
{
}
