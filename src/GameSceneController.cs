using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs one match in the game scene: adds the players, sets up scenery, lanes, titans, units and
/// islands, waits until they are ready, then starts the session. TitanConnector starts it and
/// destroys it in CleanUp; the scenery hangs under it.
/// </summary>
public class GameSceneController : Singleton<GameSceneController>
{
    public bool isInSession { get; private set; }
    public bool isPaused { get; private set; }
    public bool isGameEnded { get; private set; }
    public float startTime { get; private set; }
    public Guid gameID { get; private set; }

    /// <summary>
    /// tutorialID is -1 for a match that is not a tutorial.
    /// </summary>
    public void StartGame(PlayerGameSettings localSettings, PlayerGameSettings remoteSettings, int tutorialID)
    {
        isInSession = false;
        isGameEnded = false;
        StartCoroutine(CoStartGame(localSettings, remoteSettings, tutorialID));
    }

    public void OnGameOver()
    {
        isGameEnded = true;
        Singleton<UICoreGameTutorialController>.instance.OnGameEnd();
    }

    private IEnumerator CoStartGame(PlayerGameSettings localSettings, PlayerGameSettings remoteSettings, int tutorialID)
    {
        // The tutorial and the AI read each other while the players are built, and the AI reads
        // the local player, so the tutorial comes first and the local player before the remote.
        if (tutorialID != -1)
            Singleton<CoreGameTutorialController>.instance.Init(tutorialID);
        PlayerManager.instance.AddPlayer(localSettings);
        PlayerManager.instance.AddPlayer(remoteSettings);

        SceneryController scenery = Singleton<SceneryController>.instance;
        scenery.Init();
        while (!scenery.isInited)
            yield return null;

        LaneManager.instance.Init(scenery.lanes);

        TitanManager titanManager = NetworkSingleTon<TitanManager>.instance;
        UnitManager unitManager = Singleton<UnitManager>.instance;
        titanManager.Init();
        unitManager.Init();
        Singleton<IslandManager>.instance.Init();
        while (!titanManager.isInited || !unitManager.isInited)
            yield return null;

        // This machine marks the players it plays: its human and the computer.
        foreach (PlayerController player in PlayerManager.instance.playerList)
        {
            if (player.isLocalPlayer || player.isAI)
                player.MarkAsReady();
        }
        while (!PlayerManager.instance.ArePlayersReady())
            yield return null;

        PlayerManager.instance.OnGameInit();
        scenery.OnGameInit();
        Singleton<UICoreGameTutorialController>.instance.OnGameInit();

        gameID = NewGameID();
        startTime = (float)NetworkSingleTon<TimeManager>.instance.networkTime;
        isInSession = true;

        PlayerManager.instance.OnGameStart();
        foreach (PlayerController player in PlayerManager.instance.playerList)
            player.orbManager.Activate();
        titanManager.OnStartGame();
        NetworkSingleTon<ConnectionStatusController>.instance.OnGameStart();
        if (tutorialID != -1)
            Singleton<CoreGameTutorialController>.instance.OnGameStart();
        Singleton<UICoreGameTutorialController>.instance.AnimateIn();
        InGameEvents.GameStarted();
    }

    /// <summary>
    /// Drawn from UnityEngine.Random, so a seeded run names its matches alike.
    /// </summary>
    private static Guid NewGameID()
    {
        byte[] bytes = new byte[16];
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] = (byte)UnityEngine.Random.Range(0, 256);
        return new Guid(bytes);
    }

    private void OnApplicationPause(bool pause)
    {
        isPaused = pause;
    }
}
