/*
 * Base class for environment effects, switched on by Activate and off by Deactivate.
 */
using Magic;
using UnityEngine;

public abstract class GenericEnvironmentVisual : MonoBehaviour {

	protected bool hasTriggered;

	public abstract void Activate();

	public abstract void Deactivate();

}
