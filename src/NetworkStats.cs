/*
 * Samples Photon's total incoming and outgoing packet byte counters and stores the bytes added
 * since the previous sample, along with the largest such delta per direction. Sampling is skipped
 * while disconnected and for the first 3 seconds after gameStartTime. At game over, each series is
 * trimmed and written to a file as comma-separated values.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetworkStats : MonoBehaviour {
    private List<int> packetSizesOut = new List<int>();
    private List<int> packetSizesIn = new List<int>();

    private int newByteCountOut;
    private int newByteCountIn;

    private int lastByteCountOut;
    private int lastByteCountIn;

    private int biggestByteCountOut;
    private int biggestByteCountIn;

    private int deltaByteCountOut;
    private int deltaByteCountIn;

    private double gameStartTime;

    private int samplesPerSecond = 4;
    private float sampleRate;

    void Start() {
    }

    void InGameEvents_OnGameOver(GameResults gameResults) {
        // Exports only when outgoing samples exist, then unsubscribes so this runs once.
        if (packetSizesOut.Count > 0) {
            ExportPacketData();
        }

        InGameEvents.OnGameOver -= InGameEvents_OnGameOver;
    }

    void SampleNetworkData() {
        if (!PhotonNetwork.connected) return;

        if ((float)(TimeManager.instance.networkTime - gameStartTime) > 3f) {
            newByteCountOut = PhotonNetwork.networkingPeer.TrafficStatsOutgoing.TotalPacketBytes;
            newByteCountIn = PhotonNetwork.networkingPeer.TrafficStatsIncoming.TotalPacketBytes;

            // lastByteCount starts at 0, so the first delta holds the whole total so far; this is
            // why the export drops index 0.
            deltaByteCountOut = (newByteCountOut - lastByteCountOut);
            deltaByteCountIn = (newByteCountIn - lastByteCountIn);

            packetSizesOut.Add(deltaByteCountOut);
            packetSizesIn.Add(deltaByteCountIn);

            if (deltaByteCountOut > biggestByteCountOut) {
                biggestByteCountOut = deltaByteCountOut;
            }

            if (deltaByteCountIn > biggestByteCountIn) {
                biggestByteCountIn = deltaByteCountIn;
            }

            lastByteCountOut = newByteCountOut;
            lastByteCountIn = newByteCountIn;
        }
    }

    void ExportPacketData() {
        int gameLength = 780;

        // trim the packet sizes to the length of game
        for (int i = packetSizesOut.Count - 1; i >= 0; i--) {
            if (i == 0 || i > gameLength) {
                packetSizesOut.RemoveAt(i);
            }
        }

        for (int i = packetSizesIn.Count - 1; i >= 0; i--) {
            if (i == 0 || i > gameLength) {
                packetSizesIn.RemoveAt(i);
            }
        }

        string packetSizeOut = string.Empty;

        for (int i = 0; i < packetSizesOut.Count; i++) {
            // Each value is followed by a comma, so the text ends with one; an empty list writes
            // an empty file.
            packetSizeOut += packetSizesOut[i].ToString();
            packetSizeOut += ",";
        }

        string finalPathOut = "E:\\OutgoingPacketData.csv";
        //write the packet sizes to disk
        System.IO.File.WriteAllText(finalPathOut, packetSizeOut);

        string packetSizeIn = string.Empty;

        for (int i = 0; i < packetSizesIn.Count; i++) {
            packetSizeIn += packetSizesIn[i].ToString();
            packetSizeIn += ",";
        }

        string finalPathIn = "E:\\IncomingPacketData.csv";
        //write the packet sizes to disk
        System.IO.File.WriteAllText(finalPathIn, packetSizeIn);
    }
}
