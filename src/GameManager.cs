using System;
using UnityEngine;

/// <summary>
/// The one GameManager (instance) lives from the first scene on, across scene loads, and holds the
/// game's services: the player's profile, the static game data, the server (the offline
/// DefaultServer; ServerAdapter over HTTP when Globals.serverState is not OFFLINE), the tutorial
/// state, notifications and social. The boot screen runs the start-up steps below one after another, in the order written; each reports its result to its callback.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance { get; private set; }

    public LocalPlayerManager PlayerProfile = new LocalPlayerManager();
    public TutorialManager TutorialManager = new TutorialManager();
    public NotificationsManager NotificationsManager = new NotificationsManager();
    public SocialManager SocialManager = new SocialManager();

    public GameData GameData { get; private set; } = new GameData();
    public IServerAdapter Server { get; private set; } = Globals.serverState == Globals.ServerState.OFFLINE ? new DefaultServer() : new ServerAdapter(new HttpAdapter());

    /// <summary>
    /// A second GameManager (the first scene loaded again) removes itself. The profile talks to
    /// this server; the tutorial follows the profile: each new profile is handed to it.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        PlayerProfile.SetServer(Server);
        PlayerProfile.OnModelChanged += TutorialManager.SetLocalPlayer;
    }

    public void GetAiInfo(Action<DownloadResult, AI> callback)
    {
        Server.GetAiInfo(callback);
    }

    /// <summary>
    /// Step 1: the online settings (their defaults when there are none), which GameData.Convert
    /// reads.
    /// </summary>
    public void InitOnlineSettings(Action<DownloadResult> callback)
    {
        OnlineSettingsValues.instance.Init(callback);
    }

    /// <summary>
    /// Step 2: the static game data from the server, handed to the profile (and its store) and the
    /// tutorial.
    /// </summary>
    public void LoadGameSettings(Action<DownloadResult> callback)
    {
        Server.GetGameSettings((result, data) =>
        {
            if (result == DownloadResult.Success)
            {
                GameData = data;
                PlayerProfile.SetGameData(data);
                TutorialManager.SetGameData(data);
            }
            callback.SafeInvoke(result);
        });
    }

    /// <summary>
    /// Step 3: signing in to the server; a refusal is a Failure whose ErrorCode is the
    /// SeltalioAuthError.
    /// </summary>
    public void Authenticate(Action<DownloadResult> callback)
    {
        Server.Authenticate((success, error) =>
        {
            callback.SafeInvoke(success ? DownloadResult.Success : new DownloadResult(DownloadResult.Failure) { ErrorCode = (int)error });
        });
    }

    /// <summary>
    /// Step 4: the player's profile.
    /// </summary>
    public void LoadUser(Action<DownloadResult> callback)
    {
        PlayerProfile.LoadUser((result, player) => callback.SafeInvoke(result));
    }

    /// <summary>
    /// Step 5: push notifications, subscribed through the server.
    /// </summary>
    public void InitNotifications(Action<DownloadResult> callback)
    {
        NotificationsManager.Init(Server);
        callback.SafeInvoke(DownloadResult.Success);
    }

    /// <summary>
    /// Step 6: the store and its product list.
    /// </summary>
    public void InitializeInAps(Action<DownloadResult> callback)
    {
        PlayerProfile.InitializeInAps(callback);
    }
}
