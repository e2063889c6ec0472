using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start, in scene "Load", kept across scenes. It creates the UI and the GameManager and shows
/// the load screen while the start-up steps run one after the other; a failing step shows the error
/// popup and runs again once the popup is closed. Then it loads "MainMenu". Each time "MainMenu"
/// loads it shows the player's first screen: the main menu once the tutorial is done, else the
/// tutorial's next step.
/// </summary>
public class LoadSceneController : MonoBehaviour
{
    public static LoadSceneController instance;

    private LoadScreen _loadScreen;

    /// <summary>
    /// The fade-out that waits for the first screen of the menu.
    /// </summary>
    private Action _fadeout;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            instance = null;
        }
    }

    private void Start()
    {
        if (instance != this)
        {
            return;
        }
        if (UIController.instance == null)
        {
            GameObject ui = Instantiate(Resource.LoadPrefabForType<UIController>());
            ui.name = typeof(UIController).Name;
            ui.GetOrAddComponent<UIController>();
            DontDestroyOnLoad(ui);
        }
        if (GameManager.instance == null)
        {
            DontDestroyOnLoad(new GameObject(typeof(GameManager).Name).AddComponent<GameManager>().gameObject);
        }
        UIController.instance.screenManager.PushScreen<LoadScreen>(screen =>
        {
            _loadScreen = screen;
            screen.Activate<LoadModule>(Load);
        });
    }

    /// <summary>
    /// After a match, the code loads "MainMenu" and hands over the fade-out, which runs once the
    /// menu's first screen is shown.
    /// </summary>
    public void FinishGame(Action fadeout)
    {
        _fadeout = fadeout;
    }

    private void Load()
    {
        GameManager game = GameManager.instance;
        LoadModule module = _loadScreen.Get<LoadModule>();
        ProgressLoader loader = gameObject.GetOrAddComponent<ProgressLoader>();
        AddStep(loader, 1, game.InitOnlineSettings, StringID.LOADSCENE_CHECKING_ASSETS);
        AddStep(loader, 3, game.LoadGameSettings, StringID.LOADSCENE_STATIC_DATA);
        AddStep(loader, 1, game.Authenticate, StringID.LOADSCENE_AUTHENTICATING);
        AddStep(loader, 2, game.LoadUser, StringID.LOADSCENE_AUTHENTICATING);
        AddStep(loader, 1, game.InitNotifications, StringID.LOADSCENE_LOADING_ASSETS);
        AddStep(loader, 1, game.InitializeInAps, StringID.LOADSCENE_LOADING_ASSETS);
        loader.AddLoadAction(1, UIController.instance.Preload, StringID.LOADSCENE_LOADING_ASSETS);
        loader.Load(() => UIController.instance.otherPopupManager.FadeUI(0.5f, fadeout =>
        {
            _fadeout = fadeout;
            SceneManager.LoadScene("MainMenu");
        }), module.SetProgress, status => module.SetStatus(Strings.Get(status)));
    }

    private static void AddStep(ProgressLoader loader, int units, Action<Action<DownloadResult>> step, string status)
    {
        loader.AddLoadAction(units, (done, print) =>
        {
            Action run = null;
            Action<DownloadResult> handle = result => result.ValidateSuccess(done).ValidateFailure(run).ValidateTimeOut(run)
                .ValidateCouldNotConnect(run).ValidateUpdateTheApp(run).ValidateServerRunningOldVersion(run);
            // A step that throws (say, the static data cannot be read) fails as a failed download does.
            run = () =>
            {
                try { step(handle); }
                catch (Exception ex) { ex.ToString().LogError(); handle(DownloadResult.Failure); }
            };
            run();
        }, status);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "MainMenu" && InterfaceStaticData.isReady)
        {
            ShowMenu();
        }
    }

    private void ShowMenu()
    {
        Action fadeout = _fadeout ?? delegate { };
        _fadeout = null;
        UIController ui = UIController.instance;
        ui.gameObject.SetActive(true);
        ui.SetCamerasActive(true);
        ui.ClearStack();
        LocalPlayer player = GameManager.instance.PlayerProfile.Model;
        if (player.TutorialCompleted && player.TipsSeen.Contains("TournamentUnlockedCelebration"))
        {
            ui.screenManager.PushScreen<FrontScreen>(front => fadeout());
        }
        else if (player.TutorialMatches == 0)
        {
            // The first match starts at once; its loading screen shows the player's titan.
            ui.screenManager.PushScreen<LobbyScreen>(lobby =>
            {
                fadeout();
                lobby.StartGame(new AncientUnitSelection());
            });
        }
        else
        {
            ui.screenManager.PushScreen<StoryframeScreen>(story => fadeout());
        }
    }
}
