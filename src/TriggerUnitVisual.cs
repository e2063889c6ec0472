/*
 * Calls Play on the assigned unit visual, so another component can trigger it.
 */
using UnityEngine;

public class TriggerUnitVisual: MonoBehaviour {

	[SerializeField] private GenericUnitVisual visualToTrigger;

	public void TriggerVisual () {
		visualToTrigger.Play ();
	}
}
