/// <summary>
/// How a unit spell reaches its targets: as a condition on the lanes (and the units on them) at
/// once, rolled along the lane (the boulder), or as a beam sweeping the lane from the caster's side.
/// </summary>
public enum SpellPropagationType
{
    LaneCondition,
    RollOut,
    LaneLaser
}
