/// <summary>
/// How often a unit is picked for the loading tip: the value is its weight.
/// </summary>
public enum TipPriority
{
    Low = 1,
    Medium = 2,
    High = 3
}
