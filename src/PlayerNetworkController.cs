/*
 * Broadcasts player actions as Photon RPCs to every client, the sender included. On receipt, each
 * handler routes the action to the matching PlayerController or PlayerStats through
 * PlayerManager.GetPlayer. Player and emote IDs travel as bytes, so they must fit in 0..255. Each
 * RPC call names its handler by string, and that string must match the [PunRPC] method's name
 * exactly, spelling included.
 */
using UnityEngine;

public class PlayerNetworkController : NetworkSingleTon<PlayerNetworkController>
{
    public void SendEmote(int emoteID, int playerID)
    {
        RPC("RemoteSendEmote", PhotonTargets.All, (byte)playerID, (byte)emoteID);
    }

    [PunRPC]
    void RemoteSendEmote(byte playerID, byte emoteID)
    {
        Singleton<UIGameController>.instance.emotesPanel.DisplayEmote(playerID, emoteID);
    }

    public void SetStatValue(int playerID, int value, PlayerStatType statType, int laneID, bool resetLastUpdateTime)
    {
        RPC("RemoteSetStatValue", PhotonTargets.All, (byte)playerID, value, (int)statType, laneID, resetLastUpdateTime);
    }

    /// <summary>
    /// Computes the new total from this client's current value and broadcasts the absolute number,
    /// so receivers set that value rather than each applying the change; e.g. mana 7 with amount -3
    /// sends 4.
    /// </summary>
    public void ChangeStatValue(int playerID, int amount, PlayerStatType statType, int laneID, bool resetLastUpdateTime = true)
    {
        // Calc new total stat value
        int total = PlayerManager.GetPlayer(playerID).stats.GetStatValue(statType) + amount;
        SetStatValue(playerID, total, statType, laneID, resetLastUpdateTime);
    }

    [PunRPC]
    public void RemoteSetStatValue(byte playerID, int amount, int statType, int laneID, bool resetLastUpdateTime)
    {
        // The int statType is cast back to the enum, and PlayerStats then clamps the value and
        // dispatches its effects.
        PlayerManager.GetPlayer(playerID).stats.SetStatValue(amount, (PlayerStatType)statType, laneID, resetLastUpdateTime);
    }

    public void ActivateTitanPower(int playerID)
    {
        RPC("RemoteActivateTitanPower", PhotonTargets.All, (byte)playerID);
    }

    [PunRPC]
    void RemoteActivateTitanPower(byte playerID)
    {
        // PlayerController acts on this only on the client that drives that player.
        PlayerManager.GetPlayer(playerID).ActivateTitanPower();
    }

    public void ActivateManaPotion(int playerID)
    {
        RPC("RemoteActivateManaPotion", PhotonTargets.All, (byte)playerID);
    }

    [PunRPC]
    public void RemoteActivateManaPotion(byte playerID)
    {
        // As with titan power, only the driving client goes on to the client controller.
        PlayerManager.GetPlayer(playerID).ActivateManaPotion();
    }

    public void CoolDownTitanPower(int playerID, double readyTime, bool updateCharges)
    {
        RPC("RemoteCoolDownTitanPower", PhotonTargets.All, (byte)playerID, readyTime, updateCharges);
    }

    [PunRPC]
    public void RemoteCoolDownTitanPower(byte playerID, double readyTime, bool updateCharges)
    {
        PlayerManager.GetPlayer(playerID).CoolDownTitanPower(readyTime, updateCharges);
    }

    public void CoolDownManaPotion(int playerID, double readyTime, bool updateCharges)
    {
        // The handler name is spelled RemoteCoolDownManaPoition, and this string must stay in step
        // with the method below.
        RPC("RemoteCoolDownManaPoition", PhotonTargets.All, (byte)playerID, readyTime, updateCharges);
    }

    [PunRPC]
    void RemoteCoolDownManaPoition(byte playerID, double readyTime, bool updateCharges)
    {
        PlayerManager.GetPlayer(playerID).CoolDownManaPotion(readyTime, updateCharges);
    }
}
