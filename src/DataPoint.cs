/*
 * Serializable record of one event with its time stamp and player; the constructor leaves unit
 * null and unitName empty for callers to fill in later.
 */
using System;
using UnityEngine;

[Serializable]
public class DataPoint
{
    public UnitController unit;

    public FFEventType eventName;

    public double timeStamp;

    public PlayerController player;

    public string unitName = string.Empty;

    public DataPoint(FFEventType eventName, double timeStamp, PlayerController player)
    {
        this.eventName = eventName;
        this.timeStamp = timeStamp;
        this.player = player;
    }
}
