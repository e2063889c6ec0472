using System.Collections;
using UnityEngine;

/// <summary>
/// Plays units' sounds that wait for a moment of their animation.
/// </summary>
public class UnitAudioManager : Singleton<UnitAudioManager>
{
	public void PlayGargoyleRangedAttack(int unitID, float delay)
	{
		StartCoroutine(CoPlay(TitanAudioManager.GetUnitAudio(unitID).rangedAttack, delay));
	}

	private IEnumerator CoPlay(AudioClipData clip, float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		clip.Play();
	}
}
