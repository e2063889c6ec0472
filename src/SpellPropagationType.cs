/// <summary>
/// How a unit spell reaches its targets: as a condition on the lane, or rolled along it.
/// </summary>
public enum SpellPropagationType
{
    LaneCondition,
    RollOut
}
