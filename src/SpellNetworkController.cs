/// <summary>
/// Relays spell actions to every client over Photon. Each public method sends an RPC with
/// PhotonTargets.All, so the sending client also runs the matching Remote handler. Each handler
/// looks up the player with PlayerManager.GetPlayer and passes the call to SpellManager.instance.
/// The cast time travels with every message, so all receivers get the same value. Handlers are
/// found by the string name given to RPC, so renaming a handler without changing its string breaks
/// the link.
/// </summary>
public class SpellNetworkController : NetworkSingleTon<SpellNetworkController>
{
    public void QueueSpell(int playerID, int spellID, int laneID, double castTime)
    {
        // The three ids are narrowed to byte before sending, so values above 255 wrap (a spellID
        // of 300 arrives as 44). RemoteQueueSpell's parameter types must match these byte
        // arguments in order.
        RPC("RemoteQueueSpell", PhotonTargets.All, (byte)playerID, (byte)spellID, (byte)laneID, castTime);
    }

    [PunRPC]
    void RemoteQueueSpell(byte playerID, byte spellID, byte laneID, double castTime)
    {
        SpellManager.instance.ActivateSpell(PlayerManager.GetPlayer(playerID), spellID, laneID, castTime);
    }

    public void AffectDestructibles(byte playerID, int spellID, byte[] targetNetworkIDs, double castTime)
    {
        // Here spellID stays an int while the player and target ids are bytes;
        // RemoteAffectDestructibles must declare the same types in the same order.
        RPC("RemoteAffectDestructibles", PhotonTargets.All, playerID, spellID, targetNetworkIDs, castTime);
    }

    [PunRPC]
    void RemoteAffectDestructibles(byte playerID, int spellID, byte[] targetNetworkIDs, double castTime)
    {
        SpellManager.instance.AffectDestructibles(PlayerManager.GetPlayer(playerID), spellID, targetNetworkIDs, castTime);
    }

    public void RollOutSpell(byte playerID, int spellID, int laneID, double castTime)
    {
        RPC("RemoteRollOutSpell", PhotonTargets.All, playerID, spellID, laneID, castTime);
    }
    
    [PunRPC]
    void RemoteRollOutSpell(byte playerID, int spellID, int laneID, double castTime)
    {
        SpellManager.instance.RollOutSpell(PlayerManager.GetPlayer(playerID), spellID, laneID, castTime);
    }
    
    public void LaneLaserSpell(byte playerID, int spellID, int laneID, double castTime)
    {
        RPC("RemoteLaneLaserSpell", PhotonTargets.All, playerID, spellID, laneID, castTime);
    }
    
    [PunRPC]
    void RemoteLaneLaserSpell(byte playerID, int spellID, int laneID, double castTime)
    {
        SpellManager.instance.LaneLaserSpell(PlayerManager.GetPlayer(playerID), spellID, laneID, castTime);
    }
    

    public void AffectLanes(byte playerID, int spellID, int laneID, double castTime)
    {
        RPC("RemoteAffectLanes", PhotonTargets.All, playerID, spellID, laneID, castTime);
    }

	[PunRPC]
    void RemoteAffectLanes(byte playerID, int spellID, int laneID, double castTime)
    {
        SpellManager.instance.AffectLanes(PlayerManager.GetPlayer(playerID), spellID, laneID, castTime);
    }

    public void AbortSpellCast(byte playerID, int spellID)
    {
        RPC("RemoteAbortSpellCast", PhotonTargets.All, playerID, spellID);
    }

    [PunRPC]
    void RemoteAbortSpellCast(byte playerID, int spellID)
    {
        // Unlike the other handlers, this one passes the raw player byte to SpellManager rather
        // than a resolved player object.
        SpellManager.instance.SpellAborted(playerID, spellID);
    }
}
