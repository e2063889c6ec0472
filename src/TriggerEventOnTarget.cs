/*
 * Lets an animation event invoke a UnityEvent configured in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerEventOnTarget : MonoBehaviour {

	public UnityEvent target;
	
	public void TriggerFromAnimation(){
		if (target != null)
			target.Invoke();
	}
}
