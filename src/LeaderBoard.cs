using System.Collections.Generic;

/// <summary>
/// A rating leaderboard (worldwide or one country); you is the player's own row, which is also in
/// Players when the player is listed.
/// </summary>
public class LeaderBoard
{
    public LeaderBoardPlayer you = new LeaderBoardPlayer();
    public List<LeaderBoardPlayer> Players = new List<LeaderBoardPlayer>();
}
