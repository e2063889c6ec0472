using System;
using System.Collections.Generic;
using Seltalio.Titan.Service.DTO.CoreGame;

/// <summary>
/// Records one match's events (it lives in the game scene) and sums them into the battle report.
/// </summary>
public class DataLogger : Singleton<DataLogger>
{
    private readonly List<DataPoint> dataPoints = new List<DataPoint>();

    public void LogEvent(FFEventType eventName, double timeStamp, PlayerController player)
    {
        dataPoints.Add(new DataPoint(eventName, timeStamp, player));
    }

    public void LogEmoteEvent(int emoteID, int playerID)
    {
        LogEvent(FFEventType.EmoteSent, NetworkSingleTon<TimeManager>.instance.networkTime, PlayerManager.GetPlayer(playerID));
    }

    /// <summary>
    /// Counts each kind of event of the match, with the result and the length in seconds.
    /// </summary>
    public BattleReport GetBattleReport(GameStateType gameStateType)
    {
        BattleReport report = new BattleReport();
        report.Add("GameState", gameStateType);
        report.Add("Duration", (int)(NetworkSingleTon<TimeManager>.instance.networkTime - Singleton<GameSceneController>.instance.startTime));
        foreach (FFEventType eventType in Enum.GetValues(typeof(FFEventType)))
        {
            report.Add(eventType.ToString(), dataPoints.FindAll(p => p.eventName == eventType).Count);
        }
        return report;
    }
}
