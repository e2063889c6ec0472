/*
 * Relays cannon events over the Photon network. Each public method sends an RPC to every client,
 * the sender included, and the matching Remote method on each client looks up the cannon by its
 * network ID through CannonManager and applies the change locally. Player IDs are narrowed to
 * bytes before sending and turned back into players through PlayerManager on arrival. Capture,
 * attack, impact and overcharge times travel as the sender's doubles, so every client uses the
 * same values.
 */
using UnityEngine;

public class CannonNetworkController : NetworkSingleTon<CannonNetworkController>
{
	public void StartCapturing (byte cannonNetworkID, byte unitNetworkID, double beginCaptureTime)
	{
		RPC ("RemoteStartCapturing", PhotonTargets.All, cannonNetworkID, unitNetworkID, beginCaptureTime);
	}

	[PunRPC]
	public void RemoteStartCapturing (byte cannonNetworkID, byte unitNetworkID, double beginCaptureTime)
	{
		var unit = Singleton<UnitManager>.instance.GetUnit (unitNetworkID);
		// The capture is skipped on a client where the unit ID does not resolve; only this handler
		// checks its lookup before use.
		if (unit != null)
		{
			Singleton<CannonManager>.instance.GetCannon (cannonNetworkID).StartCapturing (unit, beginCaptureTime);
		}
	}

	public void SetOwner (byte cannonNetworkID, int playerID, bool isSpell)
	{
		// The cast keeps only the low 8 bits of the player ID, so 257 would arrive as 1.
		RPC ("RemoteSetOwner", PhotonTargets.All, cannonNetworkID, (byte)playerID, isSpell);
	}

	[PunRPC]
	public void RemoteSetOwner (byte cannonNetworkID, byte playerID, bool isSpell)
	{
		Singleton<CannonManager>.instance.GetCannon (cannonNetworkID).SetOwner (PlayerManager.GetPlayer (playerID), isSpell);
	}

	public void AttackVillage (byte cannonNetworkID, int targetPlayerID, double attackTime, double impactTime)
	{
		RPC ("RemoteAttackVillage", PhotonTargets.All, cannonNetworkID, (byte)targetPlayerID, attackTime, impactTime);
	}

	[PunRPC]
	public void RemoteAttackVillage (byte cannonNetworkID, byte targetPlayerID, double attackTime, double impactTime)
	{
		Singleton<CannonManager>.instance.GetCannon (cannonNetworkID).ShowAttack (targetPlayerID, attackTime, impactTime);
	}

	public void ClearCannonOwner (byte cannonNetworkID)
	{
		RPC ("RemoteClearCannonOwner", PhotonTargets.All, cannonNetworkID);
	}

	[PunRPC]
	void RemoteClearCannonOwner (byte cannonNetworkID)
	{
		Singleton<CannonManager>.instance.GetCannon (cannonNetworkID).ClearOwner ();
	}

	public void NeutralizeCannon (byte cannonNetworkID)
	{
		RPC ("RemoteNeutralizeCannon", PhotonTargets.All, cannonNetworkID);
	}

	[PunRPC]
	void RemoteNeutralizeCannon (byte cannonNetworkID)
	{
		Singleton<CannonManager>.instance.GetCannon (cannonNetworkID).NeutralizeCannon ();
	}


	/// <summary>
	/// No cannon ID is sent, because overcharging is handled by CannonManager as a whole rather
	/// than by one cannon.
	/// </summary>
	public void StartOvercharging (int dominatingPlayerID, double overchargeStartTime)
	{
		RPC ("RemoteStartOvercharging", PhotonTargets.All, (byte)dominatingPlayerID, overchargeStartTime);
	}

	[PunRPC]
	public void RemoteStartOvercharging (byte dominatingPlayerID, double overchargeStartTime)
	{
		Singleton<CannonManager>.instance.StartOvercharging (PlayerManager.GetPlayer (dominatingPlayerID), overchargeStartTime);
	}

	public void CancelOvercharge ()
	{
		RPC ("RemoteCancelOvercharge", PhotonTargets.All);
	}

	[PunRPC]
	public void RemoteCancelOvercharge ()
	{
		Singleton<CannonManager>.instance.CancelOvercharge ();
	}

	public void ActivateOvercharge (int playerID)
	{
		RPC ("RemoteActivateOvercharge", PhotonTargets.All, (byte)playerID);
	}

	[PunRPC]
	public void RemoteActivateOvercharge (byte playerID)
	{
		// The raw byte ID is passed on, unlike RemoteStartOvercharging, which resolves a player
		// first.
		Singleton<CannonManager>.instance.ActivateOvercharge (playerID);
	}
}
