/// <summary>
/// Which lanes an effect reaches: none, the targeted lane only, or every lane.
/// </summary>
public enum LaneTargetType
{
    None,
    Targeted,
    All
}
