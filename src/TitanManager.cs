/*
 * Coordinates the two titans in a match. It hands each player's settings to the local or remote
 * titan, then marks itself initialised once both titans' skins have loaded. It also forwards game
 * start and win/lose results to both titans.
 */
using System.Collections;
using UnityEngine;

public class TitanManager : NetworkSingleTon<TitanManager>
{
	private TitanController localTitan;

	private TitanController remoteTitan;

	[HideInInspector]
	public bool isInited;

	public void InitDone()
	{
		isInited = true;
	}

	public void Init()
	{
		localTitan = Singleton<SceneryController>.instance.localTitan;
		remoteTitan = Singleton<SceneryController>.instance.remoteTitan;
		bool identicalTitans = false;
		// Compares the first two players' titan IDs, so playerList needs at least two entries.
		if (PlayerManager.instance.playerList[0].titanData.ID == PlayerManager.instance.playerList[1].titanData.ID)
		{
			identicalTitans = true;
		}
		for (int i = 0; i < PlayerManager.instance.playerList.Count; i++)
		{
			if (PlayerManager.instance.playerList[i].settings.isLocalPlayer)
			{
				localTitan.Init(null, PlayerManager.instance.playerList[i].settings, identicalTitans);
			}
			else
			{
				remoteTitan.Init(null, PlayerManager.instance.playerList[i].settings, identicalTitans);
			}
		}
		StartCoroutine(WaitForInitDone());
	}

	private IEnumerator WaitForInitDone()
	{
		yield return null;
		// skinController is assigned only after each titan's prefab loads, so both must exist
		// before their isInited can be read.
		while (localTitan.skinController == null || remoteTitan.skinController == null)
		{
			yield return null;
		}
		yield return null;
		while (!localTitan.skinController.isInited || !remoteTitan.skinController.isInited)
		{
			yield return null;
		}
		InitDone();
	}

	public void ShowWinLoseAnimations(int winnerID)
	{
		PlayerController player = PlayerManager.GetPlayer(winnerID);
		PlayerController oppositePlayer = PlayerManager.GetOppositePlayer(player);
		// The winner plays Win and the other player plays Lose.
		GetTitan(player).TriggerAnimation(TitanState.Win);
		GetTitan(oppositePlayer).TriggerAnimation(TitanState.Lose);
	}

	public TitanController GetTitan(PlayerController player)
	{
		if (player.isLocalPlayer)
		{
			return localTitan;
		}
		return remoteTitan;
	}

	public void OnStartGame()
	{
		localTitan.OnStartGame();
		remoteTitan.OnStartGame();
	}
}
