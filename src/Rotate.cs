/*
 * Spins the object by axis degrees per second around its local axes.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	[SerializeField] private Vector3 axis;

	void Update () {
		transform.Rotate(axis * Time.deltaTime);
	}
}
