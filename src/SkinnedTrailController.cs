/*
 * Skinned trail. Start gives its renderer a private copy of its material so UV scrolling affects
 * only this trail. DoUvScroll animates the main texture offset between two coordinates over a
 * duration. AlignWithTarget stretches the trail by moving its end bone onto a target and turning
 * its start bone toward it.
 */
using UnityEngine;
using System.Collections;

public class SkinnedTrailController : MonoBehaviour {

	[SerializeField] private Transform startBone;
	[SerializeField] private Transform endBone;
	private Material runTimeMat;

	void Start () {
		if (GetComponent<Renderer>()) {
			runTimeMat = new Material (GetComponent<Renderer> ().material);
			runTimeMat.name = GetComponent<Renderer> ().material.name + "_RuntimeMat";
			// The copy is set as sharedMaterial, so the coroutine's sharedMaterial writes change
			// only this trail.
			GetComponent<Renderer> ().sharedMaterial = runTimeMat;
		}
	}


	public void DoUvScroll ( float duration, Vector2 startCoord, Vector2 endCoord) {
		StartCoroutine (UVScroll (duration, startCoord, endCoord));
	}

	private IEnumerator UVScroll(float duration, Vector2 startCoord, Vector2 endCoord)	{
		// The offset is zeroed at the start, so any scroll already running on this trail is
		// overwritten.
		GetComponent<Renderer> ().sharedMaterial.mainTextureOffset = Vector2.zero;
		float t = 0;
		while (t < 1) {
			// The offset is set before t advances, so the last frame in the loop is still below
			// endCoord. For example, a 0.5 s duration at 0.02 s frames advances t by 0.04 per
			// frame.
			Vector2 newOffset =Vector2.Lerp (startCoord, endCoord, t);
			GetComponent<Renderer> ().sharedMaterial.mainTextureOffset = newOffset;
			yield return null;
			t += Time.deltaTime / duration;

		}
		// After the loop the offset always ends at (0, 0.9), whatever endCoord was.
		GetComponent<Renderer> ().sharedMaterial.mainTextureOffset = new Vector2 (0, 0.9f);
	}

	public void AlignWithTarget (Transform target) {
		endBone.transform.position = target.position;
		Vector3 rotateVector = target.position - startBone.transform.position;
		// The start bone faces the target along the vector from itself to the target.
		startBone.transform.rotation = Quaternion.LookRotation (rotateVector);
	}



}
