/*
 * Holds the two island controllers, one for the local player and one for the remote player, and
 * routes requests to the right one by player or player ID. At init it splits four crack variants
 * between the islands, so each side shows different cracks. It also starts the game-over
 * explosions on the loser's island.
 */
using UnityEngine;
using System.Collections.Generic;

public class IslandManager : Singleton<IslandManager>
{
    [SerializeField]
    private IslandController localIsland;

    [SerializeField]
    private IslandController remoteIsland;

    public GameObject[] laneGlows;


    public IslandController GetIsland(PlayerController player)
    {
        // Chooses by the player's settings flag, while the ID overload reads the controller's own
        // flag.
        return player.settings.isLocalPlayer ? this.localIsland : this.remoteIsland;
    }

    public IslandController GetIsland(int playerID)
    {
        PlayerController player = PlayerManager.GetPlayer(playerID);
        return player.isLocalPlayer ? this.localIsland : this.remoteIsland;
    }

    public void TriggerGameOverExplosions(PlayerController loser)
    {
        if (loser.isLocalPlayer)
        {
            localIsland.animationController.ShowGameOverExplosions();
        }
        else
        {
            remoteIsland.animationController.ShowGameOverExplosions();
        }
    }

    public void PrepareDamageStatesForMirrorMatch()
    {
        List<int> indices = new List<int>(4);
        List<int> inverseIndices = new List<int>(4);
     
        for (int i = 0; i < 4; i++)
        {
            indices.Add(i);
        }

        for (int i = 0; i < 4; i++)
        {
            inverseIndices.Add(i);
        }

        // Two random positions are removed from [0,1,2,3], leaving two. For example, removing
        // position 1 gives [0,2,3], then removing position 2 gives [0,2]. The inverse list then
        // holds the other two, [1,3].
        int randIndexA = Random.Range(0, indices.Count);
        indices.RemoveAt(randIndexA);

        int randIndexB = Random.Range(0, indices.Count);
        indices.RemoveAt(randIndexB);

        for (int i = 0; i < indices.Count; i++)
        {
            if (inverseIndices.Contains(indices[i]))
            {
                inverseIndices.Remove(indices[i]);
            }
        }

        // The local island gets the surviving pair and the remote island gets the complementary
        // pair, so the two never share a crack variant.
        localIsland.animationController.InitializeCrackVisuals(indices.ToArray());
        remoteIsland.animationController.InitializeCrackVisuals(inverseIndices.ToArray());
    }

    public void Init()
    {
        PrepareDamageStatesForMirrorMatch();
    }
}
