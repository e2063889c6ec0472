/*
 * Replaces this object's mesh with a new runtime mesh that copies its vertices, triangles, normals
 * and first UVs. The second UV channel is filled with the serialized scroll speed, one identical
 * entry per UV.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
public class DuplicateMeshAndSetUV2 : MonoBehaviour {

	[SerializeField] private Vector2 scrollSpeed;
	private List<Vector2> uv2s;
	private MeshFilter mf;

	void Start () {
		DuplicateMesh ();
	}

	void DuplicateMesh () {
		mf = GetComponent<MeshFilter> ();
		Mesh sharedMesh = mf.mesh;
		uv2s = new List<Vector2> ();
		Mesh runTimeMesh = new Mesh ();
		runTimeMesh.name = "RuntimeMesh";
		runTimeMesh.vertices = sharedMesh.vertices;
		runTimeMesh.triangles = sharedMesh.triangles;
		runTimeMesh.normals = sharedMesh.normals;
		runTimeMesh.uv = sharedMesh.uv;
		// One entry per first-channel UV keeps both channels the same length. For example, 24 UVs
		// and a speed of (0.5, 0) give 24 copies of (0.5, 0).
		for (int i = 0; i < runTimeMesh.uv.Length; i++) {
			uv2s.Add (scrollSpeed);
		}
		runTimeMesh.uv2 = uv2s.ToArray ();

		// Assigning the new mesh after every channel is set gives the filter a complete mesh in
		// one step.
		mf.mesh = runTimeMesh;
	}
}
