/*
 * Sizes and positions a lane's UI hotspot rectangle on the canvas so it spans two scene anchors
 * seen through the in-game camera, and switches the lane's highlight renderer and crosshairs on or
 * off. Init must run before the rect is used, because it reads its height and position from the
 * anchors and then hides them. Toggle passes the state to cannon or unit crosshairs while a
 * session runs. It changes the renderer and plays the hover sound only when the state differs from
 * the previous call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UILaneHotSpotController : MonoBehaviour {

  public Color color { get; set; }
  private RectTransform rectTransform;
  private Image image;
  public int laneID;

  [SerializeField]
  private Renderer target;

  private float laneFadeUpDuration;

  [SerializeField]
  private AnimationCurve alphaCurve;

  public void Init(GameObject topAnchor, GameObject bottomAnchor) {
    Vector3 topPosition = WorldToRect(topAnchor.transform.position, Singleton<InGameCameraController>.instance.GetComponent<Camera>());
    Vector3 bottomPosition = WorldToRect(bottomAnchor.transform.position, Singleton<InGameCameraController>.instance.GetComponent<Camera>());
    float yHeight = Mathf.Abs(topPosition.y - bottomPosition.y);
    rectTransform = GetComponent<RectTransform>();

    // The height is measured in canvas world units. Converting it into the rect's local space
    // keeps sizeDelta and the local offset below in the same units.
    yHeight = rectTransform.InverseTransformVector(0, yHeight, 0).y;

    rectTransform.position = topPosition;
    // Moving down half the height from the top anchor puts the middle of the rect midway between
    // the anchors; a local height of 200 moves it down 100.
    rectTransform.localPosition += Vector3.down * yHeight * 0.5f;
    rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, yHeight);

    topAnchor.SetActive(false);
    bottomAnchor.SetActive(false);
  }

  /// <summary>
  /// Starts true so the first Toggle(false) from Start really disables the renderer instead of
  /// being skipped as unchanged.
  /// </summary>
  private bool wasLastFrame = true;

  public void Toggle(bool toggleBool, PlayerTargetType playerTarget, bool cannonSpell) {
    if (Singleton<GameSceneController>.instance.isInSession) {
      if (cannonSpell) {
        ToggleCannonCrosshairs(toggleBool);
      }
      else {
        ToggleUnitCrosshairs(toggleBool, playerTarget);
      }
    }

    // Crosshairs are refreshed on every call, but the renderer and hover sound react only to a
    // change of state.
    if (toggleBool == wasLastFrame) {
      return;
    }

    if (toggleBool) {
      Singleton<CoreGameAudioManager>.instance.Play(TitanAudioManager.GetCoreGameAudio().orbHoverLane);
      target.enabled = true;
    }
    else {
      target.enabled = false;
    }

    wasLastFrame = toggleBool;
  }

  private IEnumerator DoFade(float targetAlpha, float duration) {
    float t = 0;
    // t grows by deltaTime / duration each frame, so a 0.5-second duration at 60 fps samples the
    // curve for about 30 frames. The last line then sets targetAlpha exactly, because the final
    // sample can stop short of t = 1.
    while (t < 1.0f) {
      float targetVal = alphaCurve.Evaluate(t);
      target.material.SetFloat("_Alpha", targetVal);
      t += Time.deltaTime / duration;
      yield return null;
    }
    target.material.SetFloat("_Alpha", targetAlpha);
  }

  private void ToggleRenderer(bool toggle) {
    target.enabled = toggle;
  }

  private void Start() {
    rectTransform = GetComponent<RectTransform>();
    laneFadeUpDuration = InterfaceStaticData.gameSettings.hotspotFadeUpDuration;
    // Keeps a near-zero setting from becoming a vanishing duration: anything under 0.001 becomes
    // 0.01.
    if (laneFadeUpDuration < 0.001f) {
      laneFadeUpDuration = 0.01f;
    }
    // Clears both the unit and the cannon crosshairs for this lane. Only the first call can change
    // the renderer, since the second passes the same state.
    Toggle(false, PlayerTargetType.All, false);
    Toggle(false, PlayerTargetType.All, true);
  }

  void ToggleCannonCrosshairs(bool toggleBool) {
    Singleton<UIGameController>.instance.uiCannonManager.ToggleCrosshairs(toggleBool, laneID);
  }

  private void ToggleUnitCrosshairs(bool toggleBool, PlayerTargetType playerTarget) {
    // Only the local player's units in this lane that match the target filter have their
    // crosshairs switched.
    List<UnitController> units = Singleton<UnitManager>.instance.GetUnits(PlayerManager.GetLocalPlayer().playerID, playerTarget, laneID, true, true, LaneTargetType.Targeted);

    for (int i = 0; i < units.Count; i++) {
      units[i].uiUnitController.ToggleCrosshairs(toggleBool);
    }
  }

  private Vector3 WorldToRect(Vector3 worldPostion, Camera mainCamera) {
    Vector2 localPosition = mainCamera.WorldToScreenPoint(worldPostion);
    Vector3 position;
    // Projects the point to the screen with the game camera, then back onto the UI canvas plane as
    // seen by the canvas camera. If it does not land on that plane, Vector3.zero is returned.
    if (RectTransformUtility.ScreenPointToWorldPointInRectangle(Singleton<UIGameController>.instance.GetComponent<RectTransform>(), localPosition, Singleton<UIGameController>.instance.GetComponent<Canvas>().worldCamera, out position)) {
      return position;
    }
    return Vector3.zero;
  }
}
