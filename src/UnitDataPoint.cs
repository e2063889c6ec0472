/*
 * Serializable record of one event tied to a unit by integer ID, with its time stamp and player;
 * the constructor sets every field.
 */
using System;


[Serializable]
public class UnitDataPoint
{
    public int unitID = -1;

    public double timeStamp;

    public FFEventType eventName;

    public PlayerController player;

    public UnitDataPoint(int unitID, double timeStamp, FFEventType eventName, PlayerController player)
    {
        this.unitID = unitID;
        this.timeStamp = timeStamp;
        this.eventName = eventName;
        this.player = player;
    }
}
