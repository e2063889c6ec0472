/*
 * Runs the overcharge animation. StartOvercharge mirrors the object and picks textures for
 * whichever player overcharges, fires the start trigger and hides the animator after 6.8 seconds.
 * CancelOvercharge and GameEnded stop pending coroutines, fade the fizzle material's _Alpha along
 * a curve, fire the stop trigger, or both, and hide after fizzleDuration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OverchargeFXController : MonoBehaviour {

	[SerializeField] private Animator anim;
	[SerializeField] private MaterialTexturePair[] materialPairs;

	[HeaderAttribute("Fizzle tweaks")]
	[SerializeField] private Renderer fizzleRenderer;
	[SerializeField] private AnimationCurve fizzleAlphaCurve;
	[SerializeField] private float fizzleDuration = 1f;

	/// <summary>
	/// localPlayerInt stays 0 and remotePlayerInt is 1; they index each pair's textures, so every
	/// textures array needs at least two entries.
	/// </summary>
	private int localPlayerInt;
	private int remotePlayerInt = 1;

	private void ToggleAnimator (bool toggle)
	{
		anim.enabled = toggle;
		anim.gameObject.SetActive(toggle);
	} 

	void Start () {
		ToggleAnimator(false);
	}
	
	public void StartOvercharge(){

		ToggleAnimator(true);

		if (Singleton<CannonManager>.instance.overChargingPlayer == PlayerManager.GetLocalPlayer())
		{
			transform.localScale = Vector3.one;
			for (int i = 0; i < materialPairs.Length; i++)
				for (int j = 0; j < materialPairs[i].renderers.Length; j++)
					materialPairs[i].renderers[j].sharedMaterial.mainTexture = materialPairs[i].textures[localPlayerInt];
		}
		else
		{
			transform.localScale = new Vector3(-1f, 1f, 1f);
			for (int i = 0; i < materialPairs.Length; i++)
				for (int j = 0; j < materialPairs[i].renderers.Length; j++)
					materialPairs[i].renderers[j].sharedMaterial.mainTexture = materialPairs[i].textures[remotePlayerInt];

		}

		ToggleAnimator(true);
		anim.SetTrigger ("start");
		StartCoroutine(WaitAndToggle(false, 6.8f));

	}

	private IEnumerator AlphaFizzle(float duration)
	{
		
		float t = 0f;
		while(t < 1f)
		{
			fizzleRenderer.sharedMaterial.SetFloat("_Alpha", fizzleAlphaCurve.Evaluate(t));
			yield return null;
			t += Time.deltaTime / duration;
		}

		fizzleRenderer.sharedMaterial.SetFloat("_Alpha", 0f);

	}

	public void CancelOvercharge(){

		// Cancels the pending 6.8 second hide, so only the fizzle timer decides when the animator
		// is switched off.
		StopAllCoroutines();

		StartCoroutine(AlphaFizzle(fizzleDuration));
		anim.SetTrigger("stop");

		StartCoroutine(WaitAndToggle(false, fizzleDuration));

	}

	public void GameEnded(){

		StopAllCoroutines();

		float time = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
		// Before 73% of the current state's playback the stop trigger is fired; past that point
		// only the alpha fizzle runs.
		if (time < 0.73f)
		{
			anim.SetTrigger("stop");
		}
		else
		{
			StartCoroutine(AlphaFizzle(fizzleDuration));
		}

		StartCoroutine(WaitAndToggle(false, fizzleDuration));
	}

	/// <summary>
	/// Used only to hide; callers pass false after the given delay.
	/// </summary>
	IEnumerator WaitAndToggle(bool toggle, float duration){
		yield return new WaitForSeconds(duration);
		ToggleAnimator(toggle);
	}

}
