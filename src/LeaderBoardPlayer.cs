/// <summary>
/// One row of a leaderboard. Rank counts from 0 (-1: not ranked); RankForDisplay from 1.
/// </summary>
public class LeaderBoardPlayer
{
    public string name = string.Empty;
    public string Country = string.Empty;
    public int RatingPoints;
    public int Rank = -1;
    public LevelUpData levelData = new LevelUpData();

    public int RankForDisplay
    {
        get { return Rank + 1; }
    }
}
