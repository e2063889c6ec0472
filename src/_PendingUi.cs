// TEMPORARY (cluster "UI framework and boot", issue 5): the members of other clusters' classes that
// the UI framework, the boot and FrontScreen use, declared as their callers use them so that this
// cluster compiles on its own. The lead deletes this file at merge; the real classes take over.
// No logic here. Classes whose real file exists in src but does not compile in this checkout are
// kept out of the build (prune --keep-out).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public LocalPlayerManager PlayerProfile { get { throw new NotImplementedException(); } }
    public GameData GameData { get { throw new NotImplementedException(); } }
    public TutorialManager TutorialManager { get { throw new NotImplementedException(); } }
    public IServerAdapter Server { get { throw new NotImplementedException(); } }

    // The start-up steps, in their order; each calls back with its result.
    public void InitOnlineSettings(Action<DownloadResult> done) { throw new NotImplementedException(); }
    public void GetGameSettings(Action<DownloadResult> done) { throw new NotImplementedException(); }
    public void SetGameDataAndServer(Action<DownloadResult> done) { throw new NotImplementedException(); }
    public void Authenticate(Action<DownloadResult> done) { throw new NotImplementedException(); }
    public void LoadUser(Action<DownloadResult> done) { throw new NotImplementedException(); }
    public void InitNotifications(Action<DownloadResult> done) { throw new NotImplementedException(); }
    public void InitInApps(Action<DownloadResult> done) { throw new NotImplementedException(); }
}

public class LocalPlayerManager
{
    public LocalPlayer Model;
    public event Action<IDictionary<LocalPlayer.ExperienceType, LevelUpData>> OnLevelChanged;
    public event Action<IDictionary<GameCurrencyConstants, int>> OnCurrencyChanged;
    public event Action<TitanSelection> OnTitanSelectionChanged;
    public event Action<string> OnNameChanged;
    public void AddAndClearReward() { throw new NotImplementedException(); }
    public void FetchProducts(Action<DownloadResult, ShopProducts> callback, bool bypass = false) { throw new NotImplementedException(); }
    public void Purchase(ShopProducts.IShopProduct shopitem, Action<DownloadResult, LocalPlayer> callback) { throw new NotImplementedException(); }
}

public class LocalPlayer
{
    public enum ExperienceType { }
    public bool TutorialCompleted;
    public int TutorialMatches;
    public List<string> TipsSeen;
    public string Name;
    public IDictionary<GameCurrencyConstants, int> currency;
    public IDictionary<ExperienceType, LevelUpData> levels;
    public TitanSelection SelectedTitan;
}

public class TitanSelection
{
    public Titan Titan;
}

public class Titan
{
    public TitanData titanData;
}

public class GameData
{
    public LevelUpData GetCurrentLevel(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels) { throw new NotImplementedException(); }
}

public class TutorialManager
{
    public bool FrontScreen_AncinetUnitsAvailable() { throw new NotImplementedException(); }
}

public interface IServerAdapter
{
    DateTime ServerTime { get; }
}

public class AncientUnitSelection
{
}

public class DailyChallenge
{
}

public class RewardBranch
{
    public IDictionary<GameCurrencyConstants, int> CurrencyRewardItems;
}

public class AudioClipData
{
}

public class ShopMiscContainer : MonoBehaviour
{
    public class MiscListAdapter
    {
        public class AncientBoxContainer
        {
            public MysteryBoxShopBundle box;
            public AncientBoxProperty property;
        }
    }
}

public class UpgradeAncientPopup : PopupWithCloseButton
{
    public void Show(AncientUnitSelection ancientUnitSelection, Action<Action> purchaseAction = null, Action<Action> hideAction = null, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock) { throw new NotImplementedException(); }
}

public class ShopPopup : FrontScreenPopup
{
    public void Show(Action CheckCelebrationFlow, Action<Action> hideAction = null) { throw new NotImplementedException(); }
}

public class ProfilePopup : FrontScreenPopup
{
    public void Show(Action CheckCelebrationFlow, Action<Action> hideAction = null) { throw new NotImplementedException(); }
}

public class UnitOrSpellSelectPopup : FrontScreenPopup
{
    public void Show(Action<Action> callback, Action OnCelebrationFlowCheck) { throw new NotImplementedException(); }
}

public class TournamentPopup : FrontScreenPopup
{
}

public class SettingsPopup : FrontScreenPopup
{
}

public class LobbyScreen : UIController.ScreenManager.UIScreen
{
    public void StartGame(AncientUnitSelection AncientUnit) { throw new NotImplementedException(); }
}

public class StoryframeScreen : UIController.ScreenManager.UIScreen
{
}

public class AncientUnitsScreen : UIController.ScreenManager.UIScreen
{
}

public static class InterfaceStaticData
{
    public static bool isReady { get { throw new NotImplementedException(); } }
}

public static class TitanExtensions
{
    public static GameCurrencyEnumProperties Properties(this GameCurrencyConstants currency) { throw new NotImplementedException(); }
}

public class TitanData
{
    public string localizedName { get { throw new NotImplementedException(); } }
}
