/*
 * Broadcasts each frame's unscaled delta time to OnUpdate subscribers from one component lazily
 * added to the UI controller's object.
 */
using System;
using UnityEngine;

public class StaticUpdater : MonoBehaviour
{
	private static StaticUpdater _instance = null;
	public static StaticUpdater instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = UIController.instance.gameObject.GetOrAddComponent< StaticUpdater >();
			}
			
			return _instance;
		}
	}

	private void Update()
	{
        // Unscaled, so ticks continue when Time.timeScale is zero.
        OnUpdate.SafeInvoke( Time.unscaledDeltaTime );
	}


	public event System.Action<float> OnUpdate;
}
