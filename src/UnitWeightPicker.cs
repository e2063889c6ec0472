/*
 * Pairs a unit ID with an integer weight; JSON skips unitData.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class UnitWeightPicker {
    [JsonIgnore]
    public UnitData unitData;

    public int unitID;
    public int weight;
}
