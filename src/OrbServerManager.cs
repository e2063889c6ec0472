/*
 * Server-side logic that builds decks and fills empty hand slots for one player's orb pools.
 * FillDeck turns the player's chosen unit or spell IDs into a deck with one copy per point of
 * orbRarity. It shuffles the deck, may seed an ancient unit into a unit deck built during the
 * first pass, and broadcasts the result. ManualUpdate, called each server frame by OrbManager,
 * scans the pools for empty hand slots and sends a draw for each. The shared firstRun flag
 * staggers the first draws and is cleared after the first ManualUpdate that passes its activation
 * check.
 */
using System.Linq;
using System.Collections.Generic;
using Seltalio.Shared.AssetBalancing.Service.DTO;
using UnityEngine;
using Random = UnityEngine.Random;

public class OrbServerManager : MonoBehaviour
{
    private OrbManager orbManager;
    private bool firstRun = true;

    public void FillDeck(PlayerController player, OrbPool orbPool)
    {
        int[] orbIDs = new int[0];
        switch (orbPool.orbType)
        {
            case OrbType.Unit:
                orbIDs = player.settings.units;
                break;
            case OrbType.Spell:
                orbIDs = player.settings.spells;
                break;
            default:
                break;
        }
        // A player with no IDs of this type gets no deck broadcast, so GetOrbFromDeck keeps
        // returning -1 for that pool.
        if (orbIDs.Length == 0) { return; }
        List<int> deckOrbIDs = new List<int>();
        for (int j = 0; j < orbIDs.Length; j++)
        {
            int orbRarity = 0;
            switch (orbPool.orbType)
            {
                case OrbType.Unit:
                    orbRarity = InterfaceStaticData.GetUnitData(orbIDs[j]).orbRarity;
                    break;
                case OrbType.Spell:
                    orbRarity = InterfaceStaticData.GetSpellData(orbIDs[j]).orbRarity;
                    break;
                default:
                    break;
            }
            // Each ID is added orbRarity times, so rarity weights the draw: IDs with rarities 3
            // and 1 give four entries, three of them the first ID. Rarity 0 leaves an ID out. In
            // dev mode each ID appears once and the order is left unshuffled.
            for (int k = 0; k < (Globals.devMode ? 1 : orbRarity); k++)
            {
                deckOrbIDs.Add(orbIDs[j]);
            }
        }
        if(!Globals.devMode)
            FFTools.ShuffleList<int>(deckOrbIDs);
        // Only a unit deck built while firstRun is still set gets the ancient unit, so refills
        // after the first pass never include it.
        if (firstRun && orbPool.orbType == OrbType.Unit)
        {
            int ancientUnitID = GetAncientUnitID(player);
            if (ancientUnitID != -1)
            {
                Vector2 range = InterfaceStaticData.gameSettings.ancientSeed;
                // Integer Random.Range excludes its upper bound, and both ends are shifted down by
                // one to count from zero; for example, ancientSeed (3, 6) gives position 2, 3 or
                // 4.
                int position = Random.Range((int)(range.x - 1f), (int)(range.y - 1f));
                // Keeps the position inside the deck; with a 3-entry deck, position 4 becomes 2,
                // so the ancient unit lands just before the last entry.
                position = Mathf.Clamp(position, 0, deckOrbIDs.Count - 1);
                deckOrbIDs.Insert(position, ancientUnitID);
            }
        }
        NetworkSingleTon<OrbNetworkManager>.instance.FillDeck((byte)orbManager.player.playerID, orbPool.orbType, deckOrbIDs.ToArray());
    }

    public void ManualUpdate()
    {
        // Nothing is drawn until Init has created the pools and Activate has been called.
        if (orbManager == null || !orbManager.isAcivated || orbManager.orbPools == null)
        {
            return;
        }
        // On the first pass each drawn orb's ready time is staggered 0.2 seconds after the
        // previous one, across both pools. With firstOrbCoolDown 1, four draws become ready at
        // +1.0, +1.2, +1.4 and +1.6 seconds.
        float firstOrbCooldown = 0f;
        for (int i = 0; i < orbManager.orbPools.Length; i++)
        {
            // In a tutorial, a pool only refills while auto-draw is active for its orb type.
            if (Singleton<CoreGameTutorialController>.instance.isTutorial)
            {
                bool autoDrawActive = Singleton<CoreGameTutorialController>.instance.IsAutoDrawActive(orbManager.orbPools[i].orbType);
                if (!autoDrawActive)
                {
                    continue;
                }
            }
            for (int j = 0; j < orbManager.orbPools[i].hand.Length; j++)
            {
                if (orbManager.orbPools[i].hand[j] == null)
                {
                    // In tutorials with this action, a human player's hand only fills while there
                    // are more uncaptured lanes than filled slots. For example, 3 lanes with 1
                    // captured and 2 orbs already in hand skip the slot, since 2 < 3.
                    if(!orbManager.player.isAI && Singleton<CoreGameTutorialController>.instance.HasAction(TutorialStoryActionData.TutorialActionType.OnlySpawnOnUncaptured))
                    {
						int currentHandSize = 0;
						for (int k = 0; k < orbManager.orbPools[i].hand.Length; k++)
                        {
							if (orbManager.orbPools[i].hand[k] != null)
                            {
								currentHandSize++;
							}
						}
                        if (LaneManager.instance.laneControllers.Length - Singleton<CoreGameTutorialController>.instance.NumberOfCapturedOrAboutTo() < currentHandSize + 1)
                            continue;
                    }
                    double orbCooldown = 0.0;
                    switch (orbManager.orbPools[i].orbType)
                    {
                        case OrbType.Unit:
                            orbCooldown = InterfaceStaticData.gameSettings.unitOrbCoolDown;
                            break;
                        case OrbType.Spell:
                            orbCooldown = InterfaceStaticData.gameSettings.spellOrbCoolDown;
                            break;
                        default:
                            break;
                    }

                    // A result of -1 means no limit; otherwise a human player gets that specific
                    // orb instead of a deck draw, ready after the tutorial's spawn time.
                    int limitedOrbID = Singleton<CoreGameTutorialController>.instance.IsOrbTypeLimited(orbManager.orbPools[i].orbType);
                    if (!orbManager.player.isAI && limitedOrbID != -1)
                    {
                        NetworkSingleTon<OrbNetworkManager>.instance.DrawTutorialOrb(orbManager.player.playerID, orbManager.orbPools[i].orbType, limitedOrbID, j, NetworkSingleTon<TimeManager>.instance.networkTime + Singleton<CoreGameTutorialController>.instance.GetLimitedOrbsSpawnTime());
                    }
                    else
                    {
                        int orbID;
                        int deckIndex;
                        orbManager.orbPools[i].GetOrbFromDeck(out orbID, out deckIndex);
                        // An empty deck leaves the slot unfilled; it is retried on the next frame.
                        if (orbID == -1)
                        {
                            continue;
                        }
                        if(firstRun)
                        {
                            NetworkSingleTon<OrbNetworkManager>.instance.MoveOrbFromDeckToHand(orbManager.player.playerID, orbManager.orbPools[i].orbType, orbID, deckIndex, j, NetworkSingleTon<TimeManager>.instance.networkTime + InterfaceStaticData.gameSettings.firstOrbCoolDown + firstOrbCooldown);
                            firstOrbCooldown += 0.2f;
                        }
                        else
                        {
                            // After the first pass, each orb becomes ready after the per-type
                            // cooldown from game settings.
                            NetworkSingleTon<OrbNetworkManager>.instance.MoveOrbFromDeckToHand(orbManager.player.playerID, orbManager.orbPools[i].orbType, orbID, deckIndex, j, NetworkSingleTon<TimeManager>.instance.networkTime + orbCooldown);
                        }
                    }
                }
            }
        }
        firstRun = false;
    }

    private void Awake()
    {
        orbManager = GetComponent<OrbManager>();
    }

    /// <summary>
    /// AI players outside tutorials roll for a random ancient unit. The chance depends on whether
    /// the local player brought one and is interpolated by AI difficulty. Everyone else uses the
    /// ancient unit from their settings, where -1 means none.
    /// </summary>
    private int GetAncientUnitID(PlayerController player)
    {
        if (player.isAI && !Singleton<CoreGameTutorialController>.instance.isTutorial)
        {
            bool isPlayerAncient = PlayerManager.GetLocalPlayer().settings.ancientUnit != -1;
            var profile = InterfaceStaticData.gameSettings.aiProfiles[0];
            var chance = isPlayerAncient ? AIProfileData.Lerp(profile.ifPlayerAncientChance, player.aiController.difficulty) : AIProfileData.Lerp(profile.noPlayerAncientChance, player.aiController.difficulty);
            // Random.value lies in [0, 1], so a chance of 1 always passes.
            if (Random.value <= chance)
            {
                var units = InterfaceStaticData.GetAncientUnits(false);
                if (units.Count > 0)
                {
                    int randomIndex = Random.Range(0, units.Count);
                    return units[randomIndex].orbID;
                }
            }
            return -1;
        }
	    return player.settings.ancientUnit;
	}
}
