/// <summary>
/// How a lane's units weigh up for the computer opponent (LaneManager.EvaluateLaneDominance).
/// </summary>
public enum LaneDominance
{
    Empty,
    Neutral,
    Dominated,
    Outnumbered
}
