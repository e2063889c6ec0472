using UnityEngine;
using PlayerData;

public class CannonDataManager : Singleton<CannonDataManager>
{
	public CannonData[] cannons {
		get;
		private set;
	}

	private void OnAwake ()
	{
	}

	// Awake, so that a lazily created instance has its data before the first GetCannonData.
	void Awake ()
	{
		// The only entry has id 0, so GetCannonData resolves no other id; any other id logs an
		// error and returns null.
		cannons = new CannonData[1];
		cannons [0] = new CannonData ();
		cannons [0].id = 0;
		cannons [0].health = 5;
		cannons [0].damage = 2;
	}

	public CannonData GetCannonData (int cannonID)
	{
		for (int i = 0; i < cannons.Length; i++) {
			if (cannons [i].id == cannonID) {
				return cannons [i];
			}
		}
		ExtensionMethods.LogError ("Cannot find Cannon data for Cannon ID: " + cannonID, null);
		return null;
	}
}
