/// <summary>
/// The opponent the server makes up for a match against the computer.
/// </summary>
public class AI
{
    public string Name = string.Empty;
    public string Country = string.Empty;
    public int MatchmakingRating;
}
