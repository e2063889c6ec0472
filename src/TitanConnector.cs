using System;
using System.Collections;
using Seltalio.Titan.Service.DTO.CoreGame;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Takes a match from the lobby to the game scene and back: joins Photon's room (the offline room
/// for a match against the computer), names the players, loads the game scene and hands the match
/// to GameSceneController; at the end it cleans up for the main menu.
/// </summary>
public class TitanConnector : Singleton<TitanConnector>
{
    public enum TitanConnectorState
    {
        Idle,
        LookingForOpponent,
        LoadingGame,
        PlayingGame
    }

    private const string gameSceneName = "Game";

    public TitanConnectorState state { get; private set; }

    public event Action OnGameEnded;

    private PlayerGameSettings localSettings;

    public void InitOfflinePlay(PlayerGameSettings localSettings, PlayerGameSettings aiSettings)
    {
        LoadGame(localSettings, aiSettings, -1);
    }

    /// <summary>
    /// tutorialMatches is the number of tutorial matches played, which picks the next one. Both
    /// sides take their titans and cards from the tutorial's rules; the computer holds no charges.
    /// </summary>
    public void InitTutorialMatch(int tutorialMatches, PlayerGameSettings playerSettings)
    {
        TutorialMatchData data = InterfaceStaticData.tutorialMatches[tutorialMatches % InterfaceStaticData.tutorialMatches.Length];
        PlayerGameSettings local = new PlayerGameSettings(data, playerSettings.username, playerSettings.countryID, false, playerSettings.titanSkinID,
            playerSettings.startingHealth, playerSettings.maxMana, playerSettings.numManaBundles, playerSettings.maxManaBundles,
            playerSettings.numTitanPowers, playerSettings.maxTitanPowers, playerSettings.ancientUnit, playerSettings.skillPoints);
        PlayerGameSettings ai = new PlayerGameSettings(data, playerSettings.aiUsername, playerSettings.aiCountryID, true, 0,
            playerSettings.startingHealth, playerSettings.maxMana, 0, playerSettings.maxManaBundles,
            0, playerSettings.maxTitanPowers, -1, new int[0]);
        LoadGame(local, ai, data.ID);
    }

    /// <summary>
    /// Looks for an opponent in the room. Nobody else is in it unless a relay server brings one, so
    /// the lobby's later StartGame(false) plays the computer.
    /// </summary>
    public void InitOnlinePlay(PlayerGameSettings playerSettings, bool joinRandomRoom)
    {
        localSettings = playerSettings;
        state = TitanConnectorState.LookingForOpponent;
        Debug.Log("TitanConnector: looking for an opponent, " + PhotonNetwork.playerList.Length + " player(s) in the room");
    }

    /// <summary>
    /// Starts the match that was looked for. Nobody joins the room without a relay server, so the
    /// match is against the computer.
    /// </summary>
    public void StartGame(bool isPvP)
    {
        if (state != TitanConnectorState.LookingForOpponent)
            return;
        InitOfflinePlay(localSettings, PlayerGameSettings.CreateAI(localSettings));
    }

    /// <summary>
    /// The local player leaves the match being played, which ends it as a surrender.
    /// </summary>
    public void LeaveGame()
    {
        if (state != TitanConnectorState.PlayingGame || Singleton<GameSceneController>.instance.isGameEnded)
            return;
        NetworkSingleTon<GameNetworkController>.instance.HandleGameOver(PlayerManager.GetLocalPlayer().playerID, GameStateType.Surrender);
    }

    /// <summary>
    /// Called by GameNetworkController once the winner is known.
    /// </summary>
    public void OnGameOver()
    {
        if (OnGameEnded != null)
            OnGameEnded();
    }

    /// <summary>
    /// Ends whatever match there is: the match objects go, the room is left, and then the callback
    /// (usually the load of the main menu) runs.
    /// </summary>
    public void CleanUp(Action callback)
    {
        StopAllCoroutines();
        state = TitanConnectorState.Idle;
        OnGameEnded = null;
        localSettings = null;

        GameSceneController gameScene = FindObjectOfType(typeof(GameSceneController)) as GameSceneController;
        if (gameScene != null)
            Destroy(gameScene.gameObject);
        if (PhotonNetwork.connected)
            PhotonNetwork.Disconnect();

        if (callback != null)
            callback();
    }

    /// <summary>
    /// Joins the offline room, where this client is the master and player 1; the other side gets
    /// the next ID.
    /// </summary>
    private void LoadGame(PlayerGameSettings local, PlayerGameSettings remote, int tutorialID)
    {
        PhotonNetwork.offlineMode = true;
        local.SetPlayerID(PhotonNetwork.player.ID);
        remote.SetPlayerID(PhotonNetwork.player.ID + 1);

        state = TitanConnectorState.LoadingGame;
        SceneManager.LoadScene(gameSceneName);
        StartCoroutine(CoStartGame(local, remote, tutorialID));
    }

    private IEnumerator CoStartGame(PlayerGameSettings local, PlayerGameSettings remote, int tutorialID)
    {
        // The scene is built at the end of a frame.
        do
            yield return null;
        while (SceneManager.GetActiveScene().name != gameSceneName);
        state = TitanConnectorState.PlayingGame;
        Singleton<GameSceneController>.instance.StartGame(local, remote, tutorialID);
    }
}
