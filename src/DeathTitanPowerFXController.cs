/*
 * Plays a one-shot power effect on one renderer: Show enables it and starts two coroutines of
 * equal length, one driving material alpha from a curve and one scrolling the texture's vertical
 * offset. Start must run first to install the private material they write, and the scroll
 * coroutine hides the renderer when it finishes.
 */
using UnityEngine;
using System.Collections;

public class DeathTitanPowerFXController : TitanPowerFXController
{
	[SerializeField]
	private Renderer rend;
	
	[SerializeField]
	private AnimationCurve uvCurve;
	[SerializeField]
	private AnimationCurve alphaCurve;
	
	void CacheMaterial()
	{
		Material mat = new Material(rend.material);
		mat.name += "_runtimeMat";
		rend.sharedMaterial = mat;
	}

	void Start()
	{
		// Seconds the effect shows; the curves are sampled from 0 to 1 over it.
		duration = 2.7f;
		CacheMaterial();
		ToggleEffect(false);
	}
	
	void ToggleEffect(bool toggle)
	{
		rend.enabled = toggle;
	}

	void Update()
	{
		if (Application.isEditor && Input.GetKeyDown(KeyCode.L))
			Show();
	}

	public override void Show()
	{
		ToggleEffect(true);
		StartCoroutine(FadeAlpha());
		StartCoroutine(UVScroll());
	}

	IEnumerator FadeAlpha()
	{
		float percent = 0;
		while (percent < 1f)
		{
			rend.sharedMaterial.SetFloat("_Alpha", alphaCurve.Evaluate(percent));
			// At 60 fps a step is about 0.0167/2.7 ≈ 0.0062, so the curve is sampled about 162
			// times and never at exactly 1.
			percent += (Time.deltaTime/duration);
			yield return null;
		}
	}
	
	IEnumerator UVScroll()
	{
		float percent = 0;
		float xOffset = rend.sharedMaterial.mainTextureOffset.x;
		
		while (percent < 1f)
		{
			float yOffset = uvCurve.Evaluate(percent);
			rend.sharedMaterial.mainTextureOffset = new Vector2(xOffset, yOffset);
			percent += (Time.deltaTime/duration);
			yield return null;
		}
		
		ToggleEffect(false);
	}
}
