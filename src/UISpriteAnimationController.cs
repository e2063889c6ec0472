/*
 * Plays a frame-by-frame sprite animation on a UI Image at a fixed frame rate, advancing only when
 * its owner calls ManualUpdate. Play and Stop both reset to the first frame, and a non-looping
 * animation stops itself after its last frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpriteAnimationController : MonoBehaviour {
    [SerializeField]
    private bool loop;
    [SerializeField]
    private bool autoPlay;
    [SerializeField]
    private bool hideWhenStopped;
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private int fps = 30;

    private Image image;
    private bool isPlaying;
    private int currentSpriteIndex;
    private float lastSpriteUpdateTime;

    /// <summary>
    /// With 15 sprites at the default 30 fps this is 0.5 seconds.
    /// </summary>
    public float duration { get { return sprites.Length * (1f / fps); } }

    public void Play() {
        image.enabled = true;
        isPlaying = true;
        currentSpriteIndex = 0;
        lastSpriteUpdateTime = Time.time;
        UpdateSprite();
    }

    public void Stop() {
        if (hideWhenStopped) {
            image.enabled = false;
        }
        isPlaying = false;
        currentSpriteIndex = 0;
        UpdateSprite();
    }

    public void ManualUpdate() {
        if (!isPlaying) {
            return;
        }

        // At most one frame advances per call. Adding the interval to the last time, rather than
        // setting it to Time.time, keeps frames on schedule, so calls after a late one catch up.
        if (lastSpriteUpdateTime + 1f / fps <= Time.time) {
            if (currentSpriteIndex + 1 >= sprites.Length) {
                if (loop) {
                    currentSpriteIndex = 0;
                }
                else {
                    // Stop shows the first sprite again, and also hides the image if
                    // hideWhenStopped is set.
                    Stop();
                    return;
                }
            }
            else {
                currentSpriteIndex++;
            }
            lastSpriteUpdateTime += 1f / fps;
            UpdateSprite();
        }
    }

    void Awake() {
        image = GetComponent<Image>();
        if (autoPlay) {
            Play();
        }
        else {
            // Awake runs either Play or Stop, so the image shows its first sprite, or is hidden,
            // before any update.
            Stop();
        }
    }

    private void UpdateSprite() {
        if (sprites.Length == 0) {
            return;
        }
        // Clamping keeps a stale index valid if sprites has fewer entries. An empty array leaves
        // the sprite unchanged.
        currentSpriteIndex = Mathf.Clamp(currentSpriteIndex, 0, sprites.Length - 1);
        image.sprite = sprites[currentSpriteIndex];
    }
}
