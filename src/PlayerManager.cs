/*
 * Owns the list of spawned players and exposes static lookups over it through the instance set in
 * Awake, so Awake must run before any static query. AddPlayer instantiates the player prefab under
 * this object and initialises it. OnGameStart passes the start signal to each player, and
 * GetGameResults pairs the local and remote players' results with the battle report.
 * Opposite-player lookups work only with exactly two players.
 */
using UnityEngine;
using System.Collections.Generic;
using Seltalio.Titan.Service.DTO.CoreGame;

public class PlayerManager : MonoBehaviour
{
    #region Static fields

    /// <summary>
    /// Static, so it outlives any PlayerManager instance until SetWinnerID overwrites it; it starts
    /// at -999.
    /// </summary>
    static int winnerID = -999;

    #endregion

    [SerializeField] PlayerController playerPrefab;

    public static PlayerManager instance { get; private set; }

    public static bool isServer
    {
        // The Photon master client plays the server role.
        get { return PhotonNetwork.isMasterClient; }
    }

    public List<PlayerController> playerList { get; private set; }

    public static void SetWinnerID(int playerID)
    {
        winnerID = playerID;
    }

    public static int GetWinnerID()
    {
        return winnerID;
    }

    /// <summary>
    /// Linear scan that skips null entries; an unknown ID is logged and returns null.
    /// </summary>
    public static PlayerController GetPlayer(int playerID)
    {
        for (int i = 0; i < instance.playerList.Count; i++)
        {
            if (instance.playerList[i] != null && instance.playerList[i].playerID == playerID)
                return instance.playerList[i];
        }

        ExtensionMethods.LogError("Cannot find player with player ID: " + playerID);
        return null;
    }

    /// <summary>
    /// Returns the first AI in the list, or null when every player is human.
    /// </summary>
    public static PlayerController GetAIPlayer()
    {
        for (int i = 0; i < instance.playerList.Count; i++)
        {
            if (instance.playerList[i].settings.isAI)
                return instance.playerList[i];
        }

        return null;
    }

    /// <summary>
    /// Returns the first player whose settings report local, or null when none does, e.g. when both
    /// are AI.
    /// </summary>
    public static PlayerController GetLocalPlayer()
    {
        for (int i = 0; i < instance.playerList.Count; i++)
        {
            if (instance.playerList[i].settings.isLocalPlayer)
                return instance.playerList[i];
        }

        return null;
    }

    public static PlayerController GetRemotePlayer()
    {
        return GetOppositePlayer(GetLocalPlayer());
    }

    /// <summary>
    /// Works only with exactly two players. It returns the first player whose playerID differs from
    /// the given one, and logs and returns null otherwise.
    /// </summary>
    public static PlayerController GetOppositePlayer(PlayerController playerController)
    {
        if (instance.playerList.Count != 2)
        {
            ExtensionMethods.LogError("Number of players is: " + instance.playerList.Count + ". Get Other Player only supports 2 players.");
            return null;
        }

        for (int i = 0; i < instance.playerList.Count; i++)
        {
            if (instance.playerList[i].playerID != playerController.playerID)
                return instance.playerList[i];
        }

        ExtensionMethods.LogError("Cannot get other player!");
        return null;
    }

    public void AddPlayer(PlayerGameSettings playerGameSettings)
    {
        // Instantiate runs Awake on an active prefab, which finds the managers that Init needs;
        // the player joins the list only after Init.
        PlayerController pc = Instantiate(playerPrefab);
        pc.transform.parent = transform;
        pc.Init(playerGameSettings);
        playerList.Add(pc);
    }

    public void OnGameInit()
    {
    }

    public void OnGameStart()
    {
        // Tell all the players the game has started
        for (int i = 0; i < playerList.Count; i++)
            playerList[i].OnGameStart();
    }

    /// <summary>
    /// True when every player has called MarkAsReady, and also true for an empty list.
    /// </summary>
    public bool ArePlayersReady()
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (!playerList[i].isReady)
                return false;
        }

        return true;
    }

    /// <summary>
    /// The local result uses isLocalWinner and the remote result uses its negation. The local
    /// GameStateType is cast by value to the service enum for the battle report.
    /// </summary>
    public GameResults GetGameResults(bool isLocalWinner, PlayerResult.GameStateType gameStateType)
    {
        // Report 
        BattleReport battleReport = Singleton<DataLogger>.instance.GetBattleReport((Seltalio.Titan.Service.DTO.CoreGame.GameStateType)gameStateType);

        return new GameResults(
            Singleton<GameSceneController>.instance.gameID,
            GetLocalPlayer().playerResult.GetResults(isLocalWinner, gameStateType),
            GetRemotePlayer().playerResult.GetResults(!isLocalWinner, gameStateType),
            battleReport, isServer
        );
    }

    void Awake()
    {
        // The singleton and the empty list must exist before any AddPlayer call or static lookup.
        instance = this;
        playerList = new List<PlayerController>();
    }
}
