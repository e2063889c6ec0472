using System;

/// <summary>
/// The amount of a stat change, or that the stat is disabled instead.
/// </summary>
[Serializable]
public class AmountPicker
{
    public float amount;
    public bool disable;
}
