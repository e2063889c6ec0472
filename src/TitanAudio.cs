/// <summary>
/// A titan's voice: one sound for each titan state that TitanAudioController plays.
/// </summary>
[System.Serializable]
public class TitanAudio : TitanAudioManager.ClipSet
{
	public AudioClipData enter, enterAlt, lose, win, manaPotion, negative, positive, titanPower;
}
