/*
 * Holds two resource path strings with default values, and Clone makes a shallow copy via
 * MemberwiseClone.
 */
using System;

[Serializable]
public class TitanSettings : ICloneable
{
    public string islandModelPath = "Islands/Models/Giant";
    public string titanModelPath = "Titans/Models/Giant";

    #region CloneImplementation - Rather than recreating then entire implementation, we're just using this

    public object Clone()
    {
        return MemberwiseClone();
    }
    #endregion
}
