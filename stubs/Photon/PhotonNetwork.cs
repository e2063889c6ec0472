// Stand-in for Photon PUN's PhotonNetwork, PhotonPlayer and PhotonTargets (Photon Unity Networking):
// the offline room on one machine that the game's match against the computer uses. This client is
// always the master; time follows the simulated clock; no relay server is reached.
using ExitGames.Client.Photon;
using UnityEngine;

public enum PhotonTargets { All, Others, OthersBuffered }

public class PhotonPlayer {
    public readonly int ID;
    public PhotonPlayer(int id) { ID = id; }
}

public static class PhotonNetwork {
    static bool _offlineMode;
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static readonly PhotonPlayer player = new PhotonPlayer(1);

    /// <summary>Offline mode connects at once to a room of this client alone.</summary>
    public static bool offlineMode { get { return _offlineMode; } set { _offlineMode = value; connected = value; } }
    public static bool connected { get; private set; }
    public static bool isMasterClient { get { return true; } }
    public static PhotonPlayer[] playerList { get { return new[] { player }; } }
    public static double time { get { return Time.realtimeSinceStartup; } }
    public static int GetPing() { return 0; }
    public static void Disconnect() { connected = false; _offlineMode = false; }
}

namespace ExitGames.Client.Photon {
    public class TrafficStats {
        public int TotalPacketBytes { get; internal set; }
    }

    public class PhotonPeer {
        public TrafficStats TrafficStatsIncoming { get; } = new TrafficStats();
        public TrafficStats TrafficStatsOutgoing { get; } = new TrafficStats();
        public bool SendOutgoingCommands() { return false; }
        public bool DispatchIncomingCommands() { return false; }
    }

    public class NetworkingPeer : PhotonPeer { }
}
