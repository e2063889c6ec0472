/*
 * Plays a titan's voice clip for each animation state that has one, with a pan that depends on
 * which player owns the titan. Either Init looks up the titan's audio and enables playback only
 * for non-dev titans whose enter clip is set; until then TriggerAudio does nothing.
 */
using UnityEngine;

public class TitanAudioController : MonoBehaviour
{
	private TitanAudio titanAudio;

	private bool isInitialized;

	private PlayerGameSettings settings;

	public void Init(PlayerGameSettings settings)
	{
		this.settings = settings;
		titanAudio = TitanAudioManager.GetTitanAudio(settings.titanID);
		if (!InterfaceStaticData.GetTitanData(settings.titanID).isDevTitan && !(titanAudio.enter == null))
		{
			isInitialized = true;
		}
	}

	public void Init(int titanID)
	{
		titanAudio = TitanAudioManager.GetTitanAudio(titanID);
		if (!InterfaceStaticData.GetTitanData(titanID).isDevTitan && !(titanAudio.enter == null))
		{
			isInitialized = true;
		}
	}

	internal void TriggerAudio(TitanState newState)
	{
		if (!isInitialized)
		{
			return;
		}
		// States without a case, such as Idle or Taunt, play nothing.
		switch (newState)
		{
		case TitanState.GameStart:
			titanAudio.enter.Play(GetPan());
			break;
		case TitanState.GameStartAlt:
			titanAudio.enterAlt.Play(GetPan());
			break;
		case TitanState.Lose:
			titanAudio.lose.Play(GetPan());
			break;
		case TitanState.Win:
			titanAudio.win.Play(GetPan());
			break;
		case TitanState.ManaPotion:
			titanAudio.manaPotion.Play(GetPan());
			break;
		case TitanState.ReactionNegative:
			titanAudio.negative.Play(GetPan());
			break;
		case TitanState.ReactionPositive:
			titanAudio.positive.Play(GetPan());
			break;
		case TitanState.SpellCast:
			titanAudio.titanPower.Play(GetPan());
			break;
		}
	}

	/// <summary>
	/// The local player gets -0.8 and the opponent 0.8; with no settings, as after Init(int) alone,
	/// it returns 1.
	/// </summary>
	private float GetPan()
	{
		if (settings == null)
		{
			return 1f;
		}
		return settings.isLocalPlayer ? (-0.8f) : 0.8f;
	}
}
