/*
 * Slides a purchase button in and out by tweening its local position, and fills in its label,
 * background sprite, tint and currency icon each time it is shown.
 */
using UnityEngine;

public class UIPurchaseButtonController : MonoBehaviour {

  [SerializeField]
  private UILabel label;

  [SerializeField]
  private UISprite spriteButtonBackground;
  [SerializeField]
  private UISprite spriteCurrency;

  [SerializeField]
  private Vector3 offset;

  private Vector3 defaultPosition;

  private bool isShown;

  #region Unity Lifecycle

  void Awake() {
    defaultPosition = transform.localPosition;
    // Starts displaced by offset, and Hide tweens back to this same displaced spot.
    transform.localPosition += offset;
  }

  #endregion

  public void Show(string text, bool showToken, string buttonSprite) {
    Show(text, showToken, buttonSprite, Color.white);
  }
  public void Show(string text, bool showToken, string buttonSprite, Color tint) {
    label.text = text;
    spriteButtonBackground.spriteName = buttonSprite;
    spriteButtonBackground.color = tint;
    spriteCurrency.enabled = showToken;
    // The label shifts left by a share of its width to make room for the currency icon. With width
    // 100 it sits at x = -20 with the icon and at -7 without it.
    if (showToken) {
      label.transform.localPosition = Vector3.left * label.width * 0.2f;
    }
    else {
      label.transform.localPosition = Vector3.left * label.width * 0.07f;
    }
    // Content updates on every call, but the slide-in runs only on the first Show after a Hide.
    // Killing running tweens first stops a hide tween from fighting it.
    if (!isShown) {
      Go.killAllTweensWithTarget(transform);
      Go.to(transform, 0.3f, new GoTweenConfig().localPosition(defaultPosition).setEaseType(GoEaseType.SineOut));
    }
    isShown = true;
  }

  public void Hide() {
    if (isShown) {
      Go.killAllTweensWithTarget(transform);
      Go.to(transform, 0.3f, new GoTweenConfig().localPosition(defaultPosition + offset).setEaseType(GoEaseType.SineIn));
    }
    isShown = false;
  }

  void OnClick() {
    TitanAudioManager.GetMainMenuAudio().uiButtonSelect.Play();
  }
}
