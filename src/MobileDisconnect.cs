/*
 * Drops the Photon network connection whenever the app is paused or quits.
 */
using UnityEngine;

public class MobileDisconnect : MonoBehaviour 
{
	void OnApplicationPause( bool paused )
	{
		if ( paused )
		{
			PhotonNetwork.Disconnect();
		}
	}

	void OnApplicationQuit()
	{
		PhotonNetwork.Disconnect();
	}
}
