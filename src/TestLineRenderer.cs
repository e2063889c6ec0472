/*
 * Draws a curve as a line: SetLineRendererPoints places resolution points along z, with heights
 * taken from the curve.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestLineRenderer : MonoBehaviour
{
	[SerializeField]
	private AnimationCurve curve;
	
	[SerializeField]
	private LineRenderer lr;
	
	[SerializeField]
	private int resolution = 20;
	
	[SerializeField]
	private float distanceFactor = 10;
	
	[SerializeField]
	private float heightFactor = 2;

	private void Start()
	{
		
	}

	public void SetLineRendererPoints()
	{
		//remove all points
		lr.SetVertexCount(0);
		
		//set to new resolution
		lr.SetVertexCount(resolution);
		
		//make all new points
		float percent = 1f/resolution;
		for (int i = 0; i < resolution; i++)
		{
			Vector3 pos = this.transform.position;
			pos.x = 0;
			pos.z = percent*distanceFactor;
			pos.y = curve.Evaluate(percent)*heightFactor;
			lr.SetPosition(i, pos);
			percent += 1f/resolution;
		}
	}
}
