/*
 * Vampire trail aimed at a target. It turns the whole trail toward the target and puts its end
 * bone on it. When the component is reset, empty bone fields are filled from child names.
 */
using UnityEngine;

public class VampireTrailController : MonoBehaviour {

	[SerializeField] private Transform startBone;
	[SerializeField] private Transform endBone;

	public void AlignWithTarget (Transform target) {
		Vector3 rotateVector = target.position - startBone.transform.position;
		// The trail is rotated before the end bone is placed. The end bone then stays on the
		// target even if it sits under the rotated transform.
		transform.rotation = Quaternion.LookRotation (rotateVector);
		endBone.transform.position = target.position;
	}

	void Reset () {
		if (startBone == null) {
			// GetComponentInChildren<Transform> returns this transform, and iterating it visits
			// direct children. The last child whose name contains "start" wins, and the match is
			// case-sensitive.
			foreach (Transform child in transform.GetComponentInChildren<Transform>()) {
				if (child.name.Contains ("start")) {
					startBone = child;
				}
			}
		}

		// The same search fills endBone from a direct child whose name contains "end".
		if (endBone == null) {
			foreach (Transform child in transform.GetComponentInChildren<Transform>()) {
				if (child.name.Contains ("end")) {
					endBone = child;
				}
			}
		}
	}

}
