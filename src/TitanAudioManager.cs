using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's sounds, in sets: the menu's, the match's, and one set a unit, spell and titan (by
/// ID). A set not given (the art is missing) is a silent one made on first ask. player plays
/// them, applies the music and sound settings and pauses all sound while the game is paused.
/// The menu music plays from the start and again back in the menu, the battle music and ambience
/// from the start of a match.
/// </summary>
public class TitanAudioManager : Singleton<TitanAudioManager>
{
	[SerializeField]
	private MainMenuAudio mainMenuAudio = new MainMenuAudio();
	[SerializeField]
	private CoreGameAudio coreGameAudio = new CoreGameAudio();
	[SerializeField]
	private List<UnitAudio> unitAudio = new List<UnitAudio>();
	[SerializeField]
	private List<SpellAudio> spellAudio = new List<SpellAudio>();
	[SerializeField]
	private List<TitanAudio> titanAudio = new List<TitanAudio>();

	private AudioPlayer _player;

	public AudioPlayer player
	{
		get { return _player ?? (_player = new AudioPlayer(this)); }
	}

	public static MainMenuAudio GetMainMenuAudio()
	{
		return instance.mainMenuAudio;
	}

	public static CoreGameAudio GetCoreGameAudio()
	{
		return instance.coreGameAudio;
	}

	public static UnitAudio GetUnitAudio(int unitID)
	{
		return Get(instance.unitAudio, unitID);
	}

	public static SpellAudio GetSpellAudio(int spellID)
	{
		return Get(instance.spellAudio, spellID);
	}

	public static TitanAudio GetTitanAudio(int titanID)
	{
		return Get(instance.titanAudio, titanID);
	}

	private static T Get<T>(List<T> sets, int id) where T : ClipSet, new()
	{
		for (int i = 0; i < sets.Count; i++)
		{
			if (sets[i].ID == id)
			{
				return sets[i];
			}
		}
		T blank = new T { ID = id };
		sets.Add(blank);
		return blank;
	}

	private void Start()
	{
		player.UpdateMute(SaveGame.instance.LocalSettings.toggleMusic, SaveGame.instance.LocalSettings.toggleSound);
		InGameEvents.OnGameStarted += PlayBattleMusic;
		InGameEvents.ReturnToMainMenu += PlayMenuMusic;
		PlayMenuMusic();
	}

	private void PlayMenuMusic()
	{
		mainMenuAudio.menuMusic.Play();
	}

	private void PlayBattleMusic()
	{
		coreGameAudio.battleMusic.Play();
		coreGameAudio.ambience.Play();
	}

	/// <summary>
	/// A set of sounds: every sound of a new set is there, and every list of sounds holds one
	/// (silent until given a clip), so a set made for missing art plays nothing without failing.
	/// </summary>
	[Serializable]
	public abstract class ClipSet
	{
		public int ID;

		protected ClipSet()
		{
			foreach (FieldInfo field in GetType().GetFields())
			{
				if (field.FieldType == typeof(AudioClipData))
				{
					field.SetValue(this, new AudioClipData());
				}
				else if (field.FieldType == typeof(AudioClipData[]))
				{
					field.SetValue(this, new AudioClipData[] { new AudioClipData() });
				}
			}
		}
	}

	[Serializable]
	public class MainMenuAudio : ClipSet
	{
		public AudioClipData menuMusic, LoadingMusic,
			uiButtonMain, uiButtonSelect, uiButtonSub, uiButtonSubback, uiButtonTab,
			uiButtonBuyBpBooster, uiButtonBuyMana, uiButtonBuyTitanPower, uiButtonBuyXpBooster,
			uiSelectSkill, uiSelectTitanOutfit, uiSelectUnitOrSpell, Unlock_Titan_Or_Outfit,
			AncientBoxMoveIn, AncientBoxOpen, Open_Mystery_Box, RewardPayout, Level_Up,
			CountUpCoins, CountUpCoinsEnd, CountUpTokens, CountUpTokensEnd, CountUpXp,
			OnCountStar1, OnCountStar2, OnCountStar3,
			OnGameOverVictory, OnGameOverVictoryLoop, OnGameOverDefeat, OnGameOverDefeatLoop,
			OnGameOverExpand, OnGameOverScaleUp, OnGameOverScaleDown,
			OnNormalPopupOpen, OnNormalPopupClose, OnAncientUpgrade, OnTornadoChargeUnlock,
			OnTournamentStart, OnTournamentEnd,
			tournamentUnlockFlyBy, tournamentUnlockSting, tournamentUnlockTablet,
			ancientScreenButtonAppear, ancientScreenChainsUnlock, ancientScreenDoorUnlock,
			StoryframeTitanHeartsEnable, StoryframeTitanTokenCrossed, StoryframeTitanTokenDisabled,
			StoryframeTournamentLockBreaks;

		public MainMenuAudio()
		{
			menuMusic.isMusic = menuMusic.loop = true;
			LoadingMusic.isMusic = LoadingMusic.loop = true;
			OnGameOverVictoryLoop.loop = OnGameOverDefeatLoop.loop = true;
		}
	}

	[Serializable]
	public class CoreGameAudio : ClipSet
	{
		public AudioClipData battleMusic, ambience, manaPotion, islandSwooshIn,
			pickupOrb, orbHoverLane, orbBarSwooshIn, noTargets, healthBarSwooshIn, startManaFillUp,
			chargesSlideIn, chargesReturn, chargesManaPotionAdd, chargesTitanPowerAdd,
			specialOrbsSwooshIn, specialOrbFill, manaPotionReady, titanPowerReady;

		public CoreGameAudio()
		{
			battleMusic.isMusic = battleMusic.loop = true;
			ambience.isMusic = ambience.loop = true;
		}
	}

	/// <summary>
	/// A unit's sounds, by unit ID.
	/// </summary>
	[Serializable]
	public class UnitAudio : ClipSet
	{
		public AudioClipData attack, rangedAttack;
		public AudioClipData[] abilities;
	}

	/// <summary>
	/// A spell's sounds, by spell ID: sustain while the spell lasts, termination at its end.
	/// </summary>
	[Serializable]
	public class SpellAudio : ClipSet
	{
		public AudioClipData sustain, termination;
	}

	/// <summary>
	/// Plays each AudioClipData on its own AudioSource on the manager's object.
	/// </summary>
	public class AudioPlayer
	{
		private readonly MonoBehaviour host;
		private readonly List<AudioClipData> played = new List<AudioClipData>();
		private readonly Dictionary<AudioClipData, Coroutine> stops = new Dictionary<AudioClipData, Coroutine>();
		private readonly List<AudioSource> paused = new List<AudioSource>();
		private bool musicOn = true;
		private bool soundOn = true;

		public AudioPlayer(MonoBehaviour host)
		{
			this.host = host;
		}

		public void Play(AudioClipData data, float pan)
		{
			CancelStop(data);
			if (data.source == null)
			{
				data.source = host.gameObject.AddComponent<AudioSource>();
				played.Add(data);
			}
			AudioSource source = data.source;
			source.clip = data.clip;
			source.volume = data.volume;
			source.pitch = data.pitch;
			source.loop = data.loop;
			source.panStereo = pan;
			source.mute = data.isMusic ? !musicOn : !soundOn;
			source.PlayDelayed(data.delay);
		}

		public void Stop(AudioClipData data, float fade, float delay)
		{
			if (data.source == null)
			{
				return;
			}
			CancelStop(data);
			if (fade <= 0f && delay <= 0f)
			{
				data.source.Stop();
			}
			else
			{
				stops[data] = host.StartCoroutine(CoStop(data, fade, delay));
			}
		}

		/// <summary>
		/// Fades and delays run on real time, so a paused game still ends them.
		/// </summary>
		private IEnumerator CoStop(AudioClipData data, float fade, float delay)
		{
			if (delay > 0f)
			{
				yield return new WaitForSecondsRealtime(delay);
			}
			for (float t = 0f; t < fade; t += Time.unscaledDeltaTime)
			{
				data.source.volume = Mathf.Lerp(data.volume, 0f, t / fade);
				yield return null;
			}
			data.source.Stop();
			data.source.volume = data.volume;
			stops.Remove(data);
		}

		private void CancelStop(AudioClipData data)
		{
			Coroutine stop;
			if (stops.TryGetValue(data, out stop))
			{
				host.StopCoroutine(stop);
				stops.Remove(data);
				data.source.volume = data.volume;
			}
		}

		/// <summary>
		/// The settings' toggles: true is on.
		/// </summary>
		public void UpdateMute(bool musicOn, bool soundOn)
		{
			this.musicOn = musicOn;
			this.soundOn = soundOn;
			for (int i = 0; i < played.Count; i++)
			{
				played[i].source.mute = played[i].isMusic ? !musicOn : !soundOn;
			}
		}

		public void PauseAll(bool includeMusic)
		{
			for (int i = 0; i < played.Count; i++)
			{
				AudioSource source = played[i].source;
				if (source.isPlaying && (includeMusic || !played[i].isMusic))
				{
					source.Pause();
					paused.Add(source);
				}
			}
		}

		public void ResumeAll()
		{
			for (int i = 0; i < paused.Count; i++)
			{
				paused[i].UnPause();
			}
			paused.Clear();
		}
	}
}
