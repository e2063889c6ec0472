/// <summary>
/// Wraps the orb actions in Photon RPCs sent to PhotonTargets.All, so the sender and every other
/// client apply the same change. Each Remote method looks up the player by ID, finds the pool for
/// the orb type and forwards the call to OrbPool. Except in DrawTutorialOrb, the player ID, orb
/// type, hand index and lane (and the deck index for draws) are narrowed to byte before sending.
/// Those values must therefore fit in 0 to 255 to arrive unchanged.
/// </summary>
public class OrbNetworkManager : NetworkSingleTon<OrbNetworkManager>
{
	public void FillDeck(byte playerID, OrbType orbType, int[] orbIDs)
	{
		// The orb type travels as a byte and is cast back to OrbType on receipt.
		RPC("RemoteFillDeck", PhotonTargets.All, new object[]{playerID, (byte)orbType, orbIDs});
	}

	[PunRPC]
	private void RemoteFillDeck(byte playerID, byte orbType, int[] orbIDs)
	{
		PlayerManager.GetPlayer(playerID).orbManager.GetOrbPool((OrbType)orbType).SetDeck(orbIDs);
	}

	public void MoveOrbFromDeckToHand(int playerID, OrbType orbType, int orbID, int deckIndex, int handIndex, double readyTime)
	{
		// Deck and hand indices are cast to byte here and back to int on receipt; for example, a
		// deck index of 300 would arrive as 44.
		RPC("RemoteMoveOrbFromDeckToHand", PhotonTargets.All, new object[]{(byte)playerID, (byte)orbType, orbID, (byte)deckIndex, (byte)handIndex, readyTime});
	}

	[PunRPC]
    public void RemoteMoveOrbFromDeckToHand(byte playerID, byte orbTypeByte, int orbID, byte deckIndex, byte handIndex, double readyTime)
	{
		PlayerManager.GetPlayer(playerID).orbManager.GetOrbPool((OrbType)orbTypeByte).MoveFromDeckToHand(orbID, (int)deckIndex, (int)handIndex, readyTime);
	}

	public void DrawTutorialOrb(int playerID, OrbType orbType, int orbID, int handIndex, double readyTime)
	{
		// Unlike the other sends, player ID and hand index stay int here, matching the int
		// parameters of RemoteDrawTutorialOrb.
		RPC("RemoteDrawTutorialOrb", PhotonTargets.All, new object[]{playerID, (byte)orbType, orbID, handIndex, readyTime});
	}

	[PunRPC]
	private void RemoteDrawTutorialOrb(int playerID, byte orbType, int orbID, int handIndex, double readyTime)
	{
		PlayerManager.GetPlayer(playerID).orbManager.GetOrbPool((OrbType)orbType).SpawnTutorialOrb(orbID, handIndex, readyTime);
	}

	public void ActivateOrb(int playerID, int handIndex, OrbType orbType, int orbID, int laneID, double activationTime)
	{
		// The lane ID is narrowed to byte like the indices, so lane numbers above 255 would wrap.
		RPC("RemoteActivateOrb", PhotonTargets.All, new object[]{(byte)playerID, (byte)handIndex, (byte)orbType, orbID, (byte)laneID, activationTime});
	}

	[PunRPC]
    public void RemoteActivateOrb(byte playerID, byte handIndex, byte orbTypebyte, int orbID, byte laneID, double activationTime)
	{
		PlayerManager.GetPlayer(playerID).orbManager.GetOrbPool((OrbType)orbTypebyte).ActivateOrb((int)handIndex, orbID, (int)laneID, activationTime);
	}
}
