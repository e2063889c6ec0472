/*
 * The getter reuses an existing T in the scene or creates a GameObject carrying one. It keeps root
 * instances across scene loads. After quit begins, it stops searching or creating, and OnDestroy
 * clears the cached reference. RPC forwards calls to photonView.
 */
using UnityEngine;

/// <summary>
/// Same lazy-singleton rules as Singleton, on a Photon behaviour so the instance can send RPCs.
/// </summary>
public abstract class NetworkSingleTon<T> : Photon.MonoBehaviour where T : Photon.MonoBehaviour {
	private static T _instance;
	private static bool _isApplicationOnQuit;
	public static T instance {
		get {
            if (_instance == null && !_isApplicationOnQuit) {
				
				_instance = FindObjectOfType( typeof(T) ) as T;
				
				if( _instance == null ) {
					_instance = new GameObject( "Singleton-" + typeof(T) ).AddComponent<T>();
				}
			} 

			// Only parentless instances are marked, since DontDestroyOnLoad works on root
			// GameObjects.
			if( _instance != null && _instance.transform.parent == null ) {
				DontDestroyOnLoad( _instance.gameObject );
			}
			
			return _instance;
		}	
    }
	
	void OnApplicationQuit() {
        _isApplicationOnQuit = true;
    }
    
    protected virtual void RPC(string rpcName,  PhotonTargets targets, params object[] args) {
        photonView.RPC(rpcName, targets, args);
    }

	void OnDestroy() {
	    _instance = null;
	}	
	
	
}
