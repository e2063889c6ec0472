/*
 * Shows or hides a bad-connection warning by polling connection health every 0.25 seconds,
 * starting 12.5 seconds after Start, and stops polling once the game is over.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class UIPingIndicatorController : MonoBehaviour {
    [SerializeField]
    private GameObject goBadConnection;

    [SerializeField]
    private Text textBadConnection;

    private double maxAllowedSecondsSinceLastPing = 5.8;

    public PhotonPeer Peer { get; set; }

    void Start() {
        textBadConnection.text = Strings.Get(StringID.INGAME_WARNING_BAD_CONNECTION);
        InvokeRepeating("CheckPing", 12.5f, 0.25f);
        goBadConnection.SetActive(false);
    }

    /// <summary>
    /// Subscription is paired with OnDisable, so a disabled indicator does not react to game over.
    /// </summary>
    private void OnEnable() {
        InGameEvents.OnGameOver += InGameEvents_OnGameOver;
    }
    private void InGameEvents_OnGameOver(GameResults obj) {
        CancelInvoke("CheckPing");
        goBadConnection.SetActive(false);
    }

    private void OnDisable() {
        InGameEvents.OnGameOver -= InGameEvents_OnGameOver;
    }
    private void CheckPing() {
        // In offline mode during a session, the warning appears once no connection status has
        // arrived for more than 5.8 seconds of real time.
        if (PhotonNetwork.offlineMode && Singleton<GameSceneController>.instance.isInSession) {
            double secondsSinceLastPing = Time.realtimeSinceStartup - NetworkSingleTon<ConnectionStatusController>.instance.lastTimeStatusReceived;
            if(secondsSinceLastPing > maxAllowedSecondsSinceLastPing) {
                goBadConnection.SetActive(true);
            }
            else {
                goBadConnection.SetActive(false);
            }
        }
        else if (!Singleton<GameSceneController>.instance.isInSession) {
            goBadConnection.SetActive(false);
        }
        else if (DevStartUpData.startUpMode == DevStartUpData.DevStartUpMode.MainMenu && Singleton<GameSceneController>.instance.isInSession) {
            if (PhotonNetwork.GetPing() > OnlineSettingsValues.instance.onlineSettings.data.lowPingThreshold) {
                goBadConnection.SetActive(true);
            }
            else {
                goBadConnection.SetActive(false);
            }
        }
    }
}
