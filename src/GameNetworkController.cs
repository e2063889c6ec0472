using System.Collections;
using Seltalio.Titan.Service.DTO.CoreGame;
using UnityEngine;

/// <summary>
/// Ends the match on every peer: the loser's owner sends the game over, each peer then names the
/// winner, plays the end, builds the results and raises the end events.
/// </summary>
public class GameNetworkController : NetworkSingleTon<GameNetworkController>
{
    /// <summary>
    /// Time for the titans' win and lose before the game over screen is asked for.
    /// </summary>
    [SerializeField]
    private float gameOverScreenDelay = 3f;

    public void HandleGameOver(int loserPlayerID, GameStateType gameStateType)
    {
        if (Singleton<GameSceneController>.instance.isGameEnded)
            return;
        RPC("RemoteGameOver", PhotonTargets.All, (byte)loserPlayerID, (byte)gameStateType);
    }

    [PunRPC]
    void RemoteGameOver(byte loserPlayerID, byte gameStateType)
    {
        GameSceneController gameScene = Singleton<GameSceneController>.instance;
        if (gameScene.isGameEnded)
            return;

        PlayerController loser = PlayerManager.GetPlayer(loserPlayerID);
        PlayerController winner = PlayerManager.GetOppositePlayer(loser);
        PlayerManager.SetWinnerID(winner.playerID);
        gameScene.OnGameOver();

        NetworkSingleTon<TitanManager>.instance.ShowWinLoseAnimations(winner.playerID);
        Singleton<IslandManager>.instance.TriggerGameOverExplosions(loser);
        foreach (PlayerController player in PlayerManager.instance.playerList)
        {
            if (player.aiController != null)
                player.aiController.BattleEnded();
        }

        GameResults results = PlayerManager.instance.GetGameResults(winner.isLocalPlayer, (PlayerResult.GameStateType)gameStateType);
        InGameEvents.GameOver(results);
        Singleton<TitanConnector>.instance.OnGameOver();
        StartCoroutine(CoShowGameOverScreen());
    }

    private IEnumerator CoShowGameOverScreen()
    {
        yield return new WaitForSeconds(gameOverScreenDelay);
        InGameEvents.TriggerShowGameOverScreen();
    }
}
