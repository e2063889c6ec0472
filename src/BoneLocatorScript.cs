/*
 * Empty marker component: FXVampireSelf finds it under a unit's model and parents its effect to
 * it.
 */
using UnityEngine;

public class BoneLocatorScript: MonoBehaviour {

	void Start () {
	}
}
