using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Process-wide settings: which server the game talks to and where its services live. The start is
/// offline, and no default address leaves this machine; a run that uses a server sets its address
/// in serverSettings (or settings[state]) before the game starts.
/// </summary>
public static class Globals
{
    /// <summary>
    /// LIVE and STAGING are the released servers and the only ones that send statistics; DEV is any
    /// other server, such as one on this machine; OFFLINE plays against the game's own offline
    /// server.
    /// </summary>
    public enum ServerState
    {
        LIVE,
        STAGING,
        DEV,
        OFFLINE
    }

    public class ServerSettings
    {
        /// <summary>
        /// Base address of the game's HTTP server; request paths are appended, so it ends in "/".
        /// </summary>
        public string SERVER_URL = "http://127.0.0.1/";
        /// <summary>
        /// The item manager's list of store items; empty: the list is empty.
        /// </summary>
        public string ITEMMANAGER_URL_DEFAULT = string.Empty;
        public string PURCHASE_VALIDATION_URL_DEFAULT = "http://127.0.0.1/purchasevalidation/";
        public string MASS_PUSH_NOTIFICATIONS_URL_DEFAULT = "http://127.0.0.1/masspush/";
        /// <summary>
        /// Empty: statistics events are logged and not sent.
        /// </summary>
        public string STATISTICS_URL_DEFAULT = string.Empty;

        /// <summary>
        /// The offline server, which has no address: the match's connection watch then fetches its
        /// player file in the player data folder, which answers while the offline server does.
        /// </summary>
        public bool isOffline;

        /// <summary>
        /// What the match's connection watch fetches to see that the server answers.
        /// </summary>
        public string PING_CHECK_URL
        {
            get { return isOffline ? new System.Uri(Path.Combine(Application.persistentDataPath, DefaultServer.PlayerFile)).AbsoluteUri : SERVER_URL; }
        }

        private string _onlineSettingsUrl;

        /// <summary>
        /// Unless set, the file "online_settings.json" in the player data folder; when it is absent
        /// the online settings keep their defaults.
        /// </summary>
        public string ONLINE_SETTINGS_URL
        {
            get { return _onlineSettingsUrl ?? new System.Uri(Path.Combine(Application.persistentDataPath, "online_settings.json")).AbsoluteUri; }
            set { _onlineSettingsUrl = value; }
        }
    }

    public static ServerState serverState = ServerState.OFFLINE;

    public static readonly Dictionary<ServerState, ServerSettings> settings = new Dictionary<ServerState, ServerSettings>
    {
        { ServerState.LIVE, new ServerSettings() },
        { ServerState.STAGING, new ServerSettings() },
        { ServerState.DEV, new ServerSettings() },
        // Offline, the store items are the list shipped with the game's data.
        { ServerState.OFFLINE, new ServerSettings { isOffline = true, ITEMMANAGER_URL_DEFAULT = new System.Uri(Path.Combine(Application.dataPath, "Resources/Core/Static Data/store_items.json")).AbsoluteUri } }
    };

    /// <summary>
    /// The settings of the current server state.
    /// </summary>
    public static ServerSettings serverSettings
    {
        get { return settings[serverState]; }
    }

    /// <summary>
    /// PlayerPrefs key of the bundle version whose change log the player last saw.
    /// </summary>
    public const string LAST_SEEN_BUNDLE_VERSION_KEY = "LastSeenBundleVersion";

    /// <summary>
    /// Developer play, which lifts the match's limits and checks for testing. Off in the game.
    /// </summary>
    public static bool devMode = false;

    public static readonly Color playerColorLocal = new Color(0.2f, 0.6f, 1f);
    public static readonly Color playerColorRemote = new Color(1f, 0.3f, 0.25f);

    /// <summary>
    /// The line the match loading overlay shows once both players are in.
    /// </summary>
    public static string loadingStatus = string.Empty;
}
