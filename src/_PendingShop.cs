// TEMPORARY (shop, tournaments, settings: issues 11 and 12): declarations of what the shop, the
// leaderboards, the settings and their cells use from classes other people write, so that these
// files compile on their own. The lead deletes this file at merge; each entry names where the real
// one comes from. Bodiless: nothing here runs.
using System;
using System.Collections.Generic;
using Seltalio.IAP;
using UnityEngine;

// Namespaces the screens import (FrontScreenPopup, TournamentPopup, ShopCurrencyContainer ...);
// the UI framework's stand-ins and ScrollView.cs hold the real ones.
namespace Prime31 { }
namespace DG.Tweening { }
namespace Seltalio.Common.UI { }

// UI framework (issue 5): UIController and its nested parts, as the popups, cells and containers
// use them.
public class UIController : MonoBehaviour
{
    public static UIController instance;
    public OtherPopUpManager otherPopupManager;

    public class UIModule : MonoBehaviour
    {
        public virtual void Init() { }
        public virtual void Show(Action callback = null) { throw new NotImplementedException(); }
        public virtual void Hide() { throw new NotImplementedException(); }
    }

    public class UiSplash : UIModule
    {
    }

    public class ScreenManager
    {
        public class UIScreen : UIModule
        {
            public static T CreateModule<T>(GameObject parent, string prefabName = null) where T : UIModule { throw new NotImplementedException(); }
        }
    }

    public class OtherPopUpManager
    {
        public void ActivateBlocker(bool on = true, bool spinner = true, bool background = true, Action click = null) { throw new NotImplementedException(); }
        public void ValidateIfNotEnoughCurrency(int amount, GameCurrencyConstants currency, Action<bool> onResult, Action notEnough = null) { throw new NotImplementedException(); }
        public void ConfirmPurchaseWrapper(bool valid, string productName, int price, GameCurrencyConstants currency, Action onConfirm, Action onCancel = null) { throw new NotImplementedException(); }
        public void CreateMysteryBoxRewardsPopup(ShopMiscContainer.MiscListAdapter.AncientBoxContainer box) { throw new NotImplementedException(); }

        public class Popup : UIModule
        {
            public enum ModalState
            {
                ModalBlock
            }

            protected Action<Action> HideAction = hide => hide();

            public void Show(bool scaleIn, ModalState modalState) { throw new NotImplementedException(); }
        }
    }
}

// UI framework (issue 5): the message popup under ConfirmationPopup and the tournament popups.
public class OkPopup : UIController.OtherPopUpManager.Popup
{
    protected UILabel titleLabel;
    protected UILabel messageLabel;
    protected UILabel hideLabel;

    public void Show(string title, string message, string hideText, Action<Action> hideAction = null, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock) { throw new NotImplementedException(); }
    public void Show(Action<Action> hideAction, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock) { throw new NotImplementedException(); }
}

// UI framework (issue 5): the recycling list the containers fill.
public class ScrollView : MonoBehaviour
{
    public UIPanel rootPanel;
    public UIScrollView uiScrollView { get { throw new NotImplementedException(); } }
    public void SetAdapter(AbstractListAdapter adapter) { throw new NotImplementedException(); }
    public List<Container> GetActiveContainers() { throw new NotImplementedException(); }
    public void SetSelection(int index, ContainerPivot pivot, float offset = 0f) { throw new NotImplementedException(); }
}

public abstract class AbstractListAdapter
{
    public abstract int GetCount();
    public abstract Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false);
    public virtual int GetModelType(int dataIndex) { throw new NotImplementedException(); }
}

public abstract class ListAdapter<T> : AbstractListAdapter
{
    protected List<T> _dataList;
    protected ListAdapter(List<T> dataList) { throw new NotImplementedException(); }
    public override int GetCount() { throw new NotImplementedException(); }
    public T GetItem(int index) { throw new NotImplementedException(); }
    public void NotifyDataSetChanged(int index) { throw new NotImplementedException(); }
}

public class Container
{
    public GameObject model;
    public object tag;
    public int dataIndex;
    public bool isMeasured;
    public float width;
    public float height;
    public Action onRecycleContainer;
    public Container(GameObject prefab) { throw new NotImplementedException(); }
    public virtual void Measure(bool includeInactive = true) { throw new NotImplementedException(); }
}

public enum ContainerPivot
{
    None,
    Top,
    Center
}

// UI framework (issue 5): tab buttons, label styles, the sky backdrop's resizer, the 3D model
// renderer inside NGUI, the limit attribute of ToggleSliderModule.
public abstract class AbstractUIButtonStateHandler : MonoBehaviour
{
    public UIButton Button { get { throw new NotImplementedException(); } }
    public UILabel Label { get { throw new NotImplementedException(); } }
    protected abstract void StateChanged(UIButtonColor.State oldState, UIButtonColor.State newState);
}

public class UILabelStylesData : MonoBehaviour
{
    public class ColorAndEffectsStyle
    {
        public Color ColorTint;
    }

    public ColorAndEffectsStyle GetColorAndEffectsStyle(string styleName) { throw new NotImplementedException(); }
}

public class ResizeToParrent : MonoBehaviour
{
}

public class UiMeshRenderer : MonoBehaviour
{
    public void RefreshRenderers(bool includeInactive = false) { throw new NotImplementedException(); }
}

public class LimitAttribute : Attribute
{
    public enum Type
    {
        Lower
    }

    public LimitAttribute(Type type, float limit) { throw new NotImplementedException(); }
}

// UI framework (issue 5): the reward items of the mystery boxes and the tournament rewards.
public class MysteryBoxItem : MonoBehaviour
{
    public enum Mode
    {
        Default,
        LevelUp
    }

    public class Wrapper
    {
        public RewardItem rewardItem;
    }

    public void Show(Wrapper item, Action callback) { throw new NotImplementedException(); }
    protected virtual void OnShow(Wrapper item, Action callback) { throw new NotImplementedException(); }
    protected void SpawnInstance(string resourceName, Action<GameObject> callback) { throw new NotImplementedException(); }
    public virtual void SetMode(Mode mode, Action callback = null) { throw new NotImplementedException(); }
}

public class TournamentMysteryBoxItem : MysteryBoxItem
{
}

// UI framework (issue 5): UIMappings' asset manager and slot lists (UIMappings.cs holds the real
// ones).
public partial class UIMappings
{
    public static MysteryBoxItem.Wrapper GetRewardItemWrapper(RewardItem rewardItem) { throw new NotImplementedException(); }

    public class KAssetManager
    {
        public enum IconTypes
        {
            Spells, Skills, Upgrades, Units, TitanIcons, Ancients
        }

        public class IconFilter
        {
            public TitanData titanData;
            public IconTypes iconType;
        }

        public static void GetAssets(Action<KAssetManager> start, Action finish = null) { throw new NotImplementedException(); }
        public void GetUpgradeIconsAsync(Action<UiMappingsUpgradeIcons> callback) { throw new NotImplementedException(); }
        public void GetFilteredIcon(IconFilter filter, Action<UIAbstractOrbIconController> callback) { throw new NotImplementedException(); }
        public void GetRewardModelResource(RewardItem rewarditem, Action<MysteryBoxItem> callback) { throw new NotImplementedException(); }
    }

    public class ListOfSpriteList
    {
        public void Populate(List<string> spriteIcons) { throw new NotImplementedException(); }
    }

    public class ListOfButtonList
    {
        public void Populate(Dictionary<GameCurrencyConstants, int> currencyItems, Action<GameCurrencyConstants, int> onClick) { throw new NotImplementedException(); }
    }

    public class ListOfPriceAndIconList
    {
        public void Populate(List<RewardItem> rewarditems) { throw new NotImplementedException(); }
    }
}

// HUD (issue 8): the icon sheet a skill reward reads its sprite from.
public interface UIAbstractOrbIconController
{
    Sprite GetSprite(int index);
}

// VFX/audio (issue 14): the menu sounds and the audio player's mute.
public class TitanAudioManager : Lanveren<TitanAudioManager>
{
    public AudioPlayer player { get { throw new NotImplementedException(); } }

    public static MainMenuAudio GetMainMenuAudio() { throw new NotImplementedException(); }

    public class MainMenuAudio
    {
        public AudioClipData uiButtonTab, uiButtonSub, uiButtonMain, uiButtonSelect, uiButtonBuyBpBooster, uiButtonBuyXpBooster,
            uiButtonBuyMana, uiButtonBuyTitanPower, OnTournamentStart, OnTournamentEnd;
    }

    public class AudioPlayer
    {
        public void UpdateMute(bool musicOn, bool soundOn) { throw new NotImplementedException(); }
    }
}

public class AudioClipData
{
    public void Play(float delay = 0) { throw new NotImplementedException(); }
}

// Player model and GameManager (issue 4): the services and the profile as the screens read them.
public class GameManager : MonoBehaviour
{
    public static GameManager instance { get; private set; }
    public LocalPlayerManager PlayerProfile;
    public NotificationsManager NotificationsManager;
    public SocialManager SocialManager;
    public GameData GameData { get; private set; }
    public IServerAdapter Server { get; private set; }
}

public class LocalPlayerManager
{
    public LocalPlayer Model;
    public event Action<Tournament> OnTournamentChanged;
    public event Action<string> OnNameChanged;
    public event Action<ShopProducts, IList<Purchase>> OnProductListChanged { add { } remove { } }
    public IList<Purchase> UnfinishedPurchases { get { throw new NotImplementedException(); } }

    public void FetchProducts(Action<DownloadResult, ShopProducts> callback, bool bypass = false) { throw new NotImplementedException(); }
    public void Purchase(ShopProducts.IShopProduct shopitem, Action<DownloadResult, LocalPlayer> callback) { throw new NotImplementedException(); }
    public void ResolveUnfinishedPurchases(Action<LocalPlayer> callback) { throw new NotImplementedException(); }
    public void ClaimOneTime(string code, Action<DownloadResult, LocalPlayer> callback) { throw new NotImplementedException(); }
    public void PurchaseBundle(PurchasebleBundlePack bundle, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback) { throw new NotImplementedException(); }
    public void PurchaseAncientTreasure(MysteryBoxShopBundle bundle, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null) { throw new NotImplementedException(); }
    public void WatchVideoBundle(VideoBundlePack bundle, Action<DownloadResult, LocalPlayer> callback) { throw new NotImplementedException(); }
    public void GetGlobalLeaderBoard(Action<DownloadResult, LocalPlayer> callback = null) { throw new NotImplementedException(); }
    public void GetLocalLeaderBoard(Action<DownloadResult, LocalPlayer> callback = null) { throw new NotImplementedException(); }
}

public interface IServerAdapter
{
    DateTime ServerTime { get; }
    Seltalio.Common.Backend.Notifications.INotificationSubscriptionServer GetNotificationSubscriptionServer();
}

public class LocalPlayer
{
    public static class OneTimeClaim
    {
        public const string LikeSpellbindersPage = "LikeSpellbindersPage";
    }

    public string PlayerId;
    public bool TutorialCompleted;
    public bool MadeAnyInAppPurhcase;
    public IDictionary<ConsumableConstants, int> Consumables;
    public Dictionary<string, bool> abTests;
    public TitanSelection SelectedTitan;
    public HashSet<string> OneTimeClaimables;
    public HashSet<string> TipsSeen;
    public Tournament Tournament;
    public LeaderBoard GlobalLeaderBoard;
    public LeaderBoard LocalLeaderBoard;
}

public class TitanSelection
{
    public Titan Titan;
}

public class Titan
{
    public TitanData titanData;
}

public class Tournament
{
    public TournamenPlayer you;
    public List<TournamenPlayer> Players;
    public DateTime EndDate;
    public int Count;
}

public class TournamenPlayer
{
    public enum PlayerType
    {
        ActivePlayer = 1,
        Friend,
        Random
    }

    public PlayerType playerType;
    public string name;
    public string FaceBookId;
    public int BattlePoints;
    public int Rating;
    public TournamentRank Rank;
    public LevelUpData levelData;
}

public class LeaderBoard
{
    public LeaderBoardPlayer you;
    public List<LeaderBoardPlayer> Players;
}

public class LeaderBoardPlayer
{
    public string name;
    public string Country;
    public int RatingPoints;
    public int Rank;
    public int RankForDisplay { get { throw new NotImplementedException(); } }
    public LevelUpData levelData;
}

// Data layer (in the build once the model is): the static data the shop and rewards tabs read
// (GameData.cs holds the real one).
public class GameData
{
    public List<AncientBoxProperty> AncientBoxesProperties;
    public List<MysteryBoxShopBundle> AncientBundles;
    public AncientBoxes AncientBoxesSettings;
    public List<TournamentRank> TournamentRanks;
    public List<PurchasebleBundlePack> ConsumableBundles;
    public List<VideoBundlePack> VideoBundles;
}

// UI framework (issue 5): the upgrade icon sheet of UpgradeMysteryBoxItem
// (UiMappingsUpgradeIcons.cs holds the real one).
public class UiMappingsUpgradeIcons : MonoBehaviour, UIAbstractOrbIconController
{
    public TitanData Selectedtitan { set { throw new NotImplementedException(); } }
    public Sprite GetSprite(int orbID) { throw new NotImplementedException(); }
}
