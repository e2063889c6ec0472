using UnityEngine;

/// <summary>
/// One battle-point star slot of the game over screen: the star sprite, the multiplier label that
/// pops in over it, its sound and clip, and the tween that flies it to the tournament cell.
/// </summary>
public class GameOverScreenStars : MonoBehaviour
{
    public UISprite sprite;
    public UILabel multiplier;
    public Animation gameOverAnimation;
    public TweenScale multiplier_scale;
    public TweenTransform tween;

    /// <summary>
    /// Set by the screen from the star sounds, one per slot.
    /// </summary>
    [HideInInspector]
    public AudioClipData audioData;
}
