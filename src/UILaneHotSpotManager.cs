/*
 * Holds the lane hotspot controllers, lays them out from the scenery's hotspot anchors and
 * switches them all together, clearing them when the game ends.
 */
using UnityEngine;

public class UILaneHotSpotManager : Singleton<UILaneHotSpotManager> {

  [SerializeField]
  private UILaneHotSpotController[] uiLanes;

  // Use this for initialization
  void Start() {
    // Unsubscribed in the handler itself or on destroy, so this runs at most once per game over.
    InGameEvents.OnGameOver += InGameEvents_OnGameOver;
  }

  void OnDestroy() {
    InGameEvents.OnGameOver -= InGameEvents_OnGameOver;
  }

  private void InGameEvents_OnGameOver(GameResults obj) {
    ToggleAll(false, PlayerTargetType.None);

    InGameEvents.OnGameOver -= InGameEvents_OnGameOver;

  }

  public void MatchUILaneHotSpotWithGameCamera() {
    GameObject[] laneAnchors = Singleton<SceneryController>.instance.laneHotspots;

    // Lane i spans anchors i and i+1, so three lanes use four anchors, and neighbouring lanes
    // share a boundary.
    if (uiLanes.Length != 3) {
      ("Cannot create UI Lane Hotspots. 3 lane hot spots is required. Only " + uiLanes.Length + " have been found.").LogError();
      return;
    }
    if (laneAnchors.Length != 4) {
      ("Cannot create UI Lane Hotspots. 4 hot spot anchors is required. Only " + laneAnchors.Length + " have been found.").LogError();
      return;
    }

    for (int i = 0; i < uiLanes.Length; i++) {
      uiLanes[i].Init(laneAnchors[i], laneAnchors[i + 1]);
    }
  }

  public void ToggleAll(bool toggleBool, PlayerTargetType playerTarget = PlayerTargetType.None) {
    for (int i = 0; i < uiLanes.Length; i++) {
      uiLanes[i].Toggle(toggleBool, playerTarget, false);

      // Showing switches only unit crosshairs, while hiding also clears the cannon crosshairs for
      // each lane.
      if (toggleBool == false) {
        uiLanes[i].Toggle(toggleBool, playerTarget, true);
      }
    }
  }

  /// <summary>
  /// laneID indexes uiLanes directly, so it must lie between 0 and uiLanes.Length - 1.
  /// </summary>
  public Vector3 GetLanePosition(int laneID) {
    return uiLanes[laneID].GetComponent<RectTransform>().position;
  }
}
