/// <summary>
/// Plays the match UI's sounds that may be asked for again while they still play (a lane hovered
/// over and over during a drag): a sound already playing is not started again.
/// </summary>
public class CoreGameAudioManager : Singleton<CoreGameAudioManager>
{
	public void Play(AudioClipData clip)
	{
		if (!clip.isPlaying)
		{
			clip.Play();
		}
	}
}
