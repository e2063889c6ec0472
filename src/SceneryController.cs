/*
 * A singleton that holds the scene's lanes, titans, islands and effect objects for a match. Init
 * moves it under the game scene controller and starts InitIslands. InitIslands initializes both
 * islands and sets isInited once the remote island reports done; only the remote island is waited
 * on. ShowExplosionEffect turns on the impact effect, the cannon visuals and every capture glow.
 * Spawn anticipation is sent to the local or remote island depending on the flag passed in.
 */
using System.Collections;
using UnityEngine;

public class SceneryController : Singleton<SceneryController>
{
    public GameObject[] lanes;
    public GameObject[] laneHotspots;
    public TitanController localTitan;
    public TitanController remoteTitan;
    public IslandController localIsland;
    public IslandController remoteIsland;
    public IslandImpactFX islandImpactFX;
    public Renderer[] captureGlows;

    public bool isInited;

    public void Init()
    {
        transform.parent = Singleton<GameSceneController>.instance.transform;
        StartCoroutine(InitIslands(PlayerManager.GetLocalPlayer(), PlayerManager.GetRemotePlayer()));
    }

    public void OnGameInit()
    {
        localIsland.OnGameInit();
        remoteIsland.OnGameInit();
    }

    private IEnumerator InitIslands(PlayerController local, PlayerController remote)
    {
        localIsland.Init(local);
        remoteIsland.Init(remote);

        while (!remoteIsland.isDone)
        {
            yield return null;
        }

        isInited = true;
    }

    public void ShowExplosionEffect()
    {
        islandImpactFX.ShowImpact();
        Singleton<CannonManager>.instance.ToggleCannonVisuals(true);
        for (int i = 0; i < captureGlows.Length; i++)
        {
            captureGlows[i].enabled = true;
        }
    }

    public void ShowSpawnAnticipationEffect(int laneID, bool isLocalPlayer)
    {
        IslandController island = isLocalPlayer ? localIsland : remoteIsland;
        island.ShowSpawnAnticipationEffect(laneID);
    }
}
