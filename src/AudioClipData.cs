using System;
using UnityEngine;

/// <summary>
/// One sound of the game with its settings. It plays on its own AudioSource, made by
/// TitanAudioManager's player on first use, so Stop ends what Play started.
/// </summary>
[Serializable]
public class AudioClipData
{
	public AudioClip clip;
	public float volume = 1f;
	public float pitch = 1f;
	/// <summary>
	/// Seconds from Play until the sound starts.
	/// </summary>
	public float delay;
	public bool loop;
	/// <summary>
	/// Music follows the music setting, everything else the sound setting.
	/// </summary>
	public bool isMusic;

	[NonSerialized]
	internal AudioSource source;

	public bool isPlaying
	{
		get { return source != null && source.isPlaying; }
	}

	/// <summary>
	/// Pan -1 is left, 1 right (TitanAudioController puts each titan's voice on its side).
	/// </summary>
	public void Play(float pan = 0f)
	{
		TitanAudioManager.instance.player.Play(this, pan);
	}

	/// <summary>
	/// Stops after delay seconds, fading out over fade seconds.
	/// </summary>
	public void Stop(float fade = 0f, float delay = 0f)
	{
		TitanAudioManager.instance.player.Stop(this, fade, delay);
	}
}
