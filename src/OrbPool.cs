/*
 * Tracks one orb type's deck and fixed-size hand for a player. The server chooses the next orb
 * with GetOrbFromDeck, and the network manager then applies MoveFromDeckToHand, ActivateOrb or
 * SpawnTutorialOrb on every client. SetDeck appends orbs built from static data, so a refill adds
 * to whatever is still in the deck. An empty hand slot holds null, which the server loop treats as
 * a slot to fill. Each changing method checks its indices and the expected orb ID, then logs and
 * returns without change on a mismatch.
 */
using System.Linq;
using System;
using Seltalio.Coregame.Service.DTO;
using System.Collections.Generic;
using UnityEngine;
using Seltalio.Shared.AssetBalancing.Service.DTO;

public class OrbPool
{
    public OrbType orbType { get; private set; }

    public int handSize { get; private set; }

    public Orb[] hand { get; private set; }

    public List<Orb> deck { get; private set; }

    private PlayerController player;

    public OrbPool(OrbType orbType, int handSize, PlayerController player)
    {
        this.orbType = orbType;
        this.handSize = handSize;
        this.player = player;
        deck = new List<Orb>();
        hand = new Orb[handSize];
    }

    public void ActivateOrb(int handIndex, int orbID, int laneID, double activationTime)
    {
        if (!IsValidHandIndex(handIndex))
        {
            ("Hand index out of range: " + handIndex).LogError();
            return;
        }
        if (hand[handIndex] == null)
        {
            ("Cannot find orb at hand index: " + handIndex).LogError();
            return;
        }
        if (hand[handIndex].orbID != orbID)
        {
            ("Orb IDs are not matching. Orb ID at hand index " + handIndex + " is " + hand[handIndex].orbID + ". Expected orb ID " + orbID).LogError();
            return;
        }
        hand[handIndex].ActivateOrb(laneID, activationTime);
        // Outside dev mode the slot is emptied so the server draws a replacement. In dev mode the
        // orb stays in its slot and, for a non-AI player, is shown in the panel again half a
        // second later.
        if (!Globals.devMode)
        {
            hand[handIndex] = null;
        }
        else if(!player.isAI)
        {
            InterfaceIngameUI.SpawnOrbInOrbPanel(hand[handIndex], handIndex, NetworkSingleTon<TimeManager>.instance.networkTime + 0.5);
        }
    }

    /// <summary>
    /// Walks the deck from index 0 and returns the first orb whose ID is not already in the hand,
    /// refilling the deck whenever it passes the end. For example, a deck of [5, 5, 7] with a 5 in
    /// hand gives orbID 7 and deckIndex 2.
    /// </summary>
    public void GetOrbFromDeck(out int orbID, out int deckIndex)
    {
        orbID = -1;
        deckIndex = -1;
        while (orbID == -1 || IsInHand(orbID))
        {
            deckIndex++;
            if (deckIndex >= deck.Count)
            {
                // Asks the OrbManager for a new deck, which only the server builds, and restarts
                // the scan at index 0.
                player.orbManager.FillDeck(this);
                deckIndex = 0;
            }
            // If the deck is still empty, both outputs stay -1 and the caller skips this hand
            // slot.
            if (deck.Count == 0)
            {
                return;
            }
            orbID = deck[deckIndex].orbID;
        }
    }

    public void MoveFromDeckToHand(int orbID, int deckIndex, int handIndex, double readyTime)
    {
        if (deckIndex < 0 || deckIndex >= deck.Count)
        {
            ("Deck index out of range: " + deckIndex).LogError();
            return;
        }
        if (!IsValidHandIndex(handIndex))
        {
            ("Hand index out of range: " + handIndex).LogError();
            return;
        }
        Orb orb = deck[deckIndex];
        if (orb.orbID != orbID)
        {
            ("Orb IDs are not matching. Orb ID in deck index " + deckIndex + " is " + orb.orbID + ". Expected orb ID " + orbID).LogError();
            return;
        }
        // Removing an entry shifts the later ones down, so a deck index only matches the deck as
        // it was when the index was chosen.
        deck.RemoveAt(deckIndex);
        hand[handIndex] = orb;
        orb.OnMoveToHand(handIndex, readyTime);
        if (player.isLocalPlayer && !player.isAI)
        {
            InterfaceIngameUI.SpawnOrbInOrbPanel(orb, handIndex, readyTime);
        }
    }

    public void SpawnTutorialOrb(int orbID, int handIndex, double readyTime)
    {
        if (!IsValidHandIndex(handIndex))
        {
            ("Hand index out of range: " + handIndex).LogError();
            return;
        }
        // A tutorial orb is built straight from static data and put in the hand without touching
        // the deck or calling OnMoveToHand.
        IOrbData orbData = InterfaceStaticData.GetOrbData(orbType, orbID);
        Orb orb = new Orb(orbData, player);
        hand[handIndex] = orb;
        if (player.isLocalPlayer && !player.isAI)
        {
            InterfaceIngameUI.SpawnOrbInOrbPanel(orb, handIndex, readyTime);
        }
    }

    public void SetDeck(int[] orbIDs)
    {
        // Unit and spell IDs are looked up in different static tables; a pool of any other type
        // adds nothing and logs an error for each ID.
        for (int i = 0; i < orbIDs.Length; i++)
        {
            switch (orbType)
            {
                case OrbType.Unit:
                    deck.Add(new Orb(InterfaceStaticData.GetUnitData(orbIDs[i]), player));
                    break;
                case OrbType.Spell:
                    deck.Add(new Orb(InterfaceStaticData.GetSpellData(orbIDs[i]), player));
                    break;
                default:
                    "This is not correct.".LogError();
                    break;
            }
        }
    }

    private bool IsValidHandIndex(int handIndex)
    {
        return handIndex >= 0 && handIndex < hand.Length;
    }

	private bool IsInHand(int orbID)
    {
        for (int i = 0; i < hand.Length; i++)
        {
            if (hand[i] != null && hand[i].orbID == orbID)
            {
                return true;
            }
        }
        return false;
    }
}
