/*
 * Forwards a call to the assigned staff controller's release animation.
 */
using UnityEngine;

public class TriggerAnimationOnTarget : MonoBehaviour
{	
	[SerializeField]
	private FXHealerStaffAbilityController staffScript;
	
	public void TriggerTargetState ()
	{
		staffScript.PlayReleaseAnimation();
	}
}
