/*
 * Scrolls the RawImage's texture offset each frame at uvAnimation units per second; % 1 wraps it,
 * so 2.5 becomes 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeshAnimationTester : MonoBehaviour 
{
	[SerializeField] RawImage ri;
	[SerializeField] private Vector2 uvAnimation;

	void Start () 
	{
		ri = GetComponent<RawImage>();
	}

	void LateUpdate () 
	{
		var u = uvAnimation.x * Time.time % 1.0f;
		var v = uvAnimation.y * Time.time % 1.0f;
		ri.materialForRendering.mainTextureOffset = new Vector2( u, v );
	}
}
