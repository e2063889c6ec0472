/*
 * Watches connection health while a game session is live, and leaves the game through
 * TitanConnector when the connection looks lost. Online, Update leaves once ping has stayed above
 * badPingLimit for maxAllowedBadPingTime of unscaled time. It also sends the RemoteImAlive RPC
 * every sendInterval, which refreshes lastTimeStatusReceived on receivers. Offline, every
 * offlineSendInterval it tests isConnectionAlive and then starts CoPingServer, whose successful
 * web request refreshes that timestamp locally. OnGameStart resets the timestamp, so a stale value
 * from an earlier game does not fail the first check.
 */
using UnityEngine;
using System.Collections;

public class ConnectionStatusController : NetworkSingleTon<ConnectionStatusController>
{
    /// <summary>
    /// Logged just before LeaveGame: the first on the online bad-ping path, the second on the
    /// offline failed-check path.
    /// </summary>
    private const string dcMsg = "Game forced DC.Ping too high for more than maxAllowedBadPingTime";
    private const string offlineDCMsg = "Ai match_Game forced DC. health check failed for more than timeToleranceOffline";

    [SerializeField]
    private float sendInterval;
    [SerializeField]
    private float offlineSendInterval;
    [SerializeField]
    private float timeTolerance;
    [SerializeField]
    private float offlineTimeTolerance;
    [SerializeField]
    private float badPingLimit;

    public double lastTimeStatusReceived;
    public float offlineSuspendTimeTolerance = 10f;
    public float maxAllowedBadPingTime = 10f;

    private string pingCheckURL = "http://www.google.com";

    private double lastTimeStatusSend;

    /// <summary>
    /// Seconds of unscaled time over consecutive frames whose ping exceeds badPingLimit; a single
    /// frame at or below the limit resets it to 0.
    /// </summary>
    private float accumulatedBadPingTime;
    private float lastUpdateTime;

    public bool isConnectionAlive
    {
        get
        {
            // Needs both a recent status and a low ping. Example: with tolerance 5 and the last
            // status at 100, this is true at 104 with ping 80 under a limit of 350, and false from
            // 105 on.
            return Time.realtimeSinceStartup - lastTimeStatusReceived < (PhotonNetwork.offlineMode ? offlineTimeTolerance : timeTolerance) && PhotonNetwork.GetPing() < badPingLimit;
        }
    }

    public void OnGameStart()
    {
        // Artificially refresh the opponent alive time before every game start
        lastTimeStatusReceived = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// The ping argument is not read; only the arrival time is kept.
    /// </summary>
    [PunRPC]
    void RemoteImAlive(int ping)
    {
        lastTimeStatusReceived = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Outside MainMenu mode only the ping limit, the bad-ping time and the check URL are set, and
    /// the intervals and tolerances keep their inspector values.
    /// </summary>
    void Start()
    {
        if (DevStartUpData.startUpMode == DevStartUpData.DevStartUpMode.MainMenu)
        {
            badPingLimit = OnlineSettingsValues.instance.onlineSettings.data.lowPingThreshold;
            maxAllowedBadPingTime = OnlineSettingsValues.instance.onlineSettings.data.maxAllowedLowPingTime;

            pingCheckURL = OnlineSettingsValues.instance.onlineSettings.data.pingCheckUrl;

            sendInterval = OnlineSettingsValues.instance.onlineSettings.data.onlinePingInterval;
            offlineSendInterval = OnlineSettingsValues.instance.onlineSettings.data.offlinePingInterval;

            timeTolerance = OnlineSettingsValues.instance.onlineSettings.data.timeToleranceOnline;
            offlineTimeTolerance = OnlineSettingsValues.instance.onlineSettings.data.timeToleranceOffline;
        }
        else
        {
            badPingLimit = 350f;
            maxAllowedBadPingTime = 10f;

            pingCheckURL = "http://www.google.com";
        }
    }

    void Update()
    {
        if (GameSceneController.instance.isInSession && !GameSceneController.instance.isGameEnded)
        {
            int ping = 0;
            if (!PhotonNetwork.offlineMode)
            {
                ping = PhotonNetwork.GetPing();
                // Example: with a limit of 350 and 10 seconds allowed, ping 400 at 60 frames per
                // second reaches 10 after about 600 frames; the leave happens only while the
                // connector state is PlayingGame.
                if (ping > badPingLimit)
                {
                    accumulatedBadPingTime += Time.unscaledDeltaTime;
                    if (accumulatedBadPingTime >= maxAllowedBadPingTime && TitanConnector.instance.state == TitanConnector.TitanConnectorState.PlayingGame)
                    {
                        GameEvents.LogPhotonPlayerDisconnected(dcMsg);
                        TitanConnector.instance.LeaveGame();
                    }
                }
                else
                {
                    accumulatedBadPingTime = 0;
                }

                if (Time.realtimeSinceStartup >= lastTimeStatusSend + sendInterval)
                {
					// Against an AI opponent no remote client sends this RPC, so it targets All
					// and the local copy refreshes lastTimeStatusReceived; against a person it
					// targets Others, and the refresh comes from the opponent's RPC.
					if(PlayerManager.GetLocalPlayer().opponent.isAI)
					{
						RPC("RemoteImAlive", PhotonTargets.All, ping);
					}
					else
					{
	                    RPC("RemoteImAlive", PhotonTargets.Others, ping);
					}

                    if (GameSceneController.instance.isPaused)
                    {
                        PhotonNetwork.networkingPeer.SendOutgoingCommands(); //Flush the send buffer to make sure RemoteImAlive gets through since we're in a paused state
                        PhotonNetwork.networkingPeer.DispatchIncomingCommands();
                    }

                    lastTimeStatusSend = Time.realtimeSinceStartup;

                }
            }
            else
            {

                if (Time.realtimeSinceStartup >= lastTimeStatusSend + offlineSendInterval)
                {
                    // The check runs before the new request starts, so it judges only the results
                    // of earlier requests.
                    if (!isConnectionAlive)
                    {
                        GameEvents.LogPhotonPlayerDisconnected(offlineDCMsg);
                        TitanConnector.instance.LeaveGame();
                    }

                    StartCoroutine(CoPingServer());
                    lastTimeStatusSend = Time.realtimeSinceStartup;
                }
            }
        }
        // Set every frame, even outside a session, so OnApplicationPause can measure how long the
        // app was suspended.
        lastUpdateTime = Time.realtimeSinceStartup;
    }
    
    void OnApplicationPause(bool pause)
    {
        if(!pause)
        {
            // Example: a last Update at 200 and a resume at 212 with a tolerance of 10 give a gap
            // of 12, so an offline match outside the tutorial is left.
            if (PhotonNetwork.offlineMode && PhotonNetwork.connected && Time.realtimeSinceStartup - lastUpdateTime >= offlineSuspendTimeTolerance && !CoreGameTutorialController.instance.isTutorial)
            {
                TitanConnector.instance.LeaveGame();
            }
        }
    }

    /// <summary>
    /// The tutorial counts as alive without a request; otherwise only a request with no error
    /// refreshes the timestamp, so repeated failures let isConnectionAlive turn false.
    /// </summary>
    IEnumerator CoPingServer()
    {
        if(CoreGameTutorialController.instance.isTutorial)
        {
            RemoteImAlive(0);
            yield break;
        }

        WWW www = new WWW(pingCheckURL);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            RemoteImAlive(0);
        }
    }
}
