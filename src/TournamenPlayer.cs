/// <summary>
/// One entry of a tournament: the battle points scored in it and the rank tier reached.
/// </summary>
public class TournamenPlayer
{
    /// <summary>
    /// Same values as the DTO's TournamentParticipantType.
    /// </summary>
    public enum PlayerType
    {
        ActivePlayer = 1,
        Friend,
        Random
    }

    public PlayerType playerType = PlayerType.ActivePlayer;
    public string name = string.Empty;
    public string FaceBookId;
    public int BattlePoints;
    public int Rating;
    public TournamentRank Rank;
    public LevelUpData levelData = new LevelUpData();
}
