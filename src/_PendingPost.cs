// TEMPORARY (after-match and tutorial cluster, issues 9 and 13): declarations of other clusters'
// classes that the lobby, the results screens and the tutorial need to compile, only the members
// they use, as src's callers use them. The lead deletes this file at merge; the real ones take over.
using System;
using System.Collections.Generic;
using UnityEngine;

// Namespaces only named in using directives.
namespace Magic { }
namespace UIAnimation { }
namespace Seltalio.Common.UI { }
namespace Seltalio.Plugins.Utilities { }

// ---- UI framework (issue 5) ----
public class UIController : MonoBehaviour
{
    public static UIController instance;
    public ScreenManager screenManager;
    public OtherPopUpManager otherPopupManager;
    public GlobalModuleManager globalModuleManager;
    public SlideInManager slideInsManager;
    public Camera camera3DMid;
    public Camera camera2DBack;
    public void SetCamerasActive(bool active) { throw null; }
    public void ClearStack(bool keep = false) { throw null; }
    public void Preload() { throw null; }

    public class UIModule : MonoBehaviour
    {
        public virtual void Init() { }
        public virtual void Show(Action callback = null) { throw null; }
        public virtual void Hide() { throw null; }
        public virtual void OnBackPressed(bool removeFromStack) { throw null; }
    }

    public class UiSplash : UIModule
    {
        public void SetFactor(float factor) { throw null; }
        public void PlayParallelForward(int index, Action callback) { throw null; }
    }

    public class ScreenManager
    {
        public void PushScreen<T>(Action<T> onShown) where T : UIScreen { throw null; }
        public void ClearStack() { throw null; }

        public class UIScreen : UIModule
        {
            public static T CreateModule<T>(GameObject parent, string prefabName = null) where T : UIModule { throw null; }
        }
    }

    public class OtherPopUpManager
    {
        public void FadeUI(float duration, Action<Action> onFullyFaded, Color color = default(Color), Action onFadeOutDone = null, string message = null) { throw null; }
        public void ActivateBlocker(bool on = true, bool spinner = true, bool background = true, Action click = null) { throw null; }
        public void CreateConfirmSkipTutorialPopUp(Action<Action> skip) { throw null; }
        public DailyChallengePopup CreateDailyChallengePopup(DailyChallenge dailyChallenge, Action<Action> claim, Action<Action> claimDouble) { throw null; }

        public class Popup : UIModule
        {
            public enum ModalState { ModalBlock }
            public void HideWithAction() { throw null; }
        }
    }

    public class GlobalModuleManager
    {
        public T CreateGlobalModule<T>(GameObject parent, string prefabName = null) where T : GlobalUIModule { throw null; }

        public class GlobalUIModule : UIModule { }
    }

    public class SlideInManager
    {
        public void CreateDailyChallengeSlideIn(RewardBranch rewards) { throw null; }

        public class UISlideIn : UIModule { }
    }

    public class UIObjectsGenerator { }
}

public class OkPopup : UIController.OtherPopUpManager.Popup
{
    public void Show(string title, string message, string hideText, Action<Action> hideAction = null, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock) { throw null; }
}

public class LoadSceneController : MonoBehaviour
{
    public static LoadSceneController instance;
    public void FinishGame(Action fadeout) { throw null; }
}

public class FrontScreen : UIController.ScreenManager.UIScreen { }

public class UiMeshRenderer : MonoBehaviour
{
    public Color color { get { throw null; } set { throw null; } }
    public void RefreshRenderers(bool includeInactive = false) { throw null; }
    public void SetColor(string property, Color value) { throw null; }
    public void SetFloat(string property, float value) { throw null; }
}

public class UILabelStylesData : MonoBehaviour
{
    public class ColorAndEffectsStyle
    {
        public Color ColorTint;
    }

    public ColorAndEffectsStyle GetColorAndEffectsStyle(string name) { throw null; }
}

public enum ContainerPivot { Top }

public class Container
{
    public GameObject model;
    public object tag;
    public Container(GameObject prefab) { throw null; }
}

public abstract class AbstractListAdapter
{
    public abstract int GetCount();
    public abstract Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false);
    public virtual int GetModelType(int index) { throw null; }
}

public abstract class ListAdapter<T> : AbstractListAdapter
{
    protected ListAdapter(List<T> dataList) { throw null; }
    public override int GetCount() { throw null; }
    public T GetItem(int index) { throw null; }
}

public class ScrollView : MonoBehaviour
{
    public UIPanel rootPanel;
    public void SetAdapter(AbstractListAdapter adapter) { throw null; }
    public void SetSelection(int index, ContainerPivot pivot, float offset = 0) { throw null; }
}

// ---- player model, offline server and GameManager (issue 4) ----
public class GameManager : MonoBehaviour
{
    public static GameManager instance { get { throw null; } }
    public LocalPlayerManager PlayerProfile;
    public TutorialManager TutorialManager;
    public SocialManager SocialManager;
    public GameData GameData { get { throw null; } }
    public void GetAiInfo(Action<DownloadResult, AI> callback) { throw null; }
}

public class SocialManager
{
    public Texture GetProfilePicture() { throw null; }
}

public class LocalPlayer
{
    public enum ExperienceType { Normal, Paragon }

    public static class OneTimeClaim
    {
        public const string MysteryBoxClaim = "MysteryBoxClaim";
        public const string FirstHealthUpgrade = "FirstHealthUpgrade";
    }

    public static readonly ExperienceType[] ExperienceTypes;
    public static readonly UpgradeablesConstants[] UpgradeablesTypes;

    public string Name;
    public string Country;
    public int ZoneId;
    public float AIDifficulty;
    public int CurrentWinStreak;
    public int MatchmakingRating;
    public int SkillUnlockedSoFar;
    public int TotalMatchesPlayed;
    public int TutorialMatches;
    public bool TutorialCompleted;
    public bool WonLastGame;
    public int LostStreak;
    public IDictionary<GameCurrencyConstants, int> currency;
    public IDictionary<ConsumableConstants, int> Consumables;
    public IDictionary<UpgradeablesConstants, int> CurrentUpgradeValues;
    public IDictionary<UpgradeablesConstants, int> MaximumUpgradeValues;
    public Dictionary<ExperienceType, LevelUpData> levels;
    public Dictionary<string, bool> abTests;
    public Dictionary<TitanData, TitanSelection> OwnedTitans;
    public TitanSelection SelectedTitan;
    public IDictionary<AncientUnit, AncientUnitSelection> AncientUnitSelections;
    public HashSet<string> OneTimeClaimables;
    public HashSet<string> TipsSeen;
    public Tournament Tournament;
    public DailyChallenge DailyChallenge;
    public Rewards Rewards;
}

public class Titan
{
    public TitanData titanData;
    public List<UnitData> units;
    public List<SpellData> spells;
}

public class TitanSelection
{
    public class TitanSkinInfo
    {
        public TitanSkinData skin;
        public bool IslandMasteryUnlocked;
    }

    public Titan Titan;
    public List<int> SkillSelections;
    public TitanSkinInfo SelectedSkinInfo;
}

public class AncientUnit
{
    public UnitData unitData;
    public AncientProperties.AncientProperty metaData;
}

public class AncientUnitSelection
{
    public AncientUnit unit;
    public int UpgradeLevel;
    public int AncientTokens;
}

public class Tournament
{
    public TournamenPlayer you;
}

public class TournamenPlayer
{
    public int BattlePoints;
}

public class DailyChallenge
{
    public enum DailyChallengeRewardState { Unavailable = 1, Available, Claimed }

    public List<RewardItem> rewards;
    public DailyChallengeRewardState state;
}

public class RewardBranch
{
    public List<RewardItem> RewardList;
    public BattlePointRewardItem BattlePointRewardItem;
    public MMRRewardItem MMRRewardItem;
    public IDictionary<GameCurrencyConstants, int> CurrencyRewardItems;
    public IDictionary<LocalPlayer.ExperienceType, XPRewardItem> XPRewardItems;
    public void Add(RewardItem item) { throw null; }
}

// ---- VFX and audio (issue 14) ----
public class AudioClipData
{
    public void Play(float pan = 0f) { throw null; }
    public void Stop(float fade = 0f, float delay = 0f) { throw null; }
}

public class TitanAudioManager : Lanveren<TitanAudioManager>
{
    public AudioPlayer player;
    public static MainMenuAudio GetMainMenuAudio() { throw null; }
    public static CoreGameAudio GetCoreGameAudio() { throw null; }

    public class MainMenuAudio
    {
        public AudioClipData menuMusic, LoadingMusic, CountUpCoins, CountUpCoinsEnd, CountUpTokens, CountUpTokensEnd, CountUpXp,
            OnCountStar1, OnCountStar2, OnCountStar3, OnGameOverVictory, OnGameOverVictoryLoop, OnGameOverDefeat, OnGameOverDefeatLoop,
            OnGameOverExpand, OnGameOverScaleUp, OnGameOverScaleDown, OnTornadoChargeUnlock,
            tournamentUnlockFlyBy, tournamentUnlockSting, tournamentUnlockTablet,
            ancientScreenButtonAppear, ancientScreenChainsUnlock, ancientScreenDoorUnlock,
            StoryframeTitanHeartsEnable, StoryframeTitanTokenCrossed, StoryframeTitanTokenDisabled, StoryframeTournamentLockBreaks;
    }

    public class CoreGameAudio
    {
        public AudioClipData battleMusic, ambience;
    }

    public class AudioPlayer
    {
        public void PauseAll(bool music) { throw null; }
        public void ResumeAll() { throw null; }
    }
}

// ---- shop: the game's ad managers over the ad service (issue 11) ----
public class VideoAdsManager : MonoBehaviour
{
    public static VideoAdsManager instance;
    public bool isInitialized;
    public Action OnVideoWatched;
    public bool IsVideoAvailable() { throw null; }
    public void TryCachingVideosAgain() { throw null; }
    public bool PlayVideoIfAvailable() { throw null; }
}

public class ScreenAdsManager : MonoBehaviour
{
    public static ScreenAdsManager instance;
    public void SetAllowCache(bool allow) { throw null; }
}

// ---- match HUD (issue 8) ----
public class UIGameController : Lanveren<UIGameController>
{
    public UISpecialOrbController manaPotionButton;
    public UISpecialOrbController titanPowerButton;
}
