using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the match's HUD sounds, each clip at most once a frame, so that several lanes lit together
/// or several buttons sliding in together sound once.
/// </summary>
public class CoreGameAudioManager : Lanveren<CoreGameAudioManager>
{
    private readonly List<AudioClipData> playedThisFrame = new List<AudioClipData>();
    private int frame = -1;

    public void Play(AudioClipData clip)
    {
        if (frame != Time.frameCount)
        {
            frame = Time.frameCount;
            playedThisFrame.Clear();
        }
        if (playedThisFrame.Contains(clip))
            return;

        playedThisFrame.Add(clip);
        clip.Play();
    }
}
