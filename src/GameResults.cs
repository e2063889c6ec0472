/*
 * Holds the outcome of one finished game: its ID, a result record for each of the two players, the
 * battle report, and whether the master client produced it.
 */
using System;

public class GameResults
{
    public Guid gameID { get; private set; }
    public PlayerResult local { get; private set; }
    public PlayerResult remote { get; private set; }
    public BattleReport battleReport { get; private set; }
    public bool isFromMasterClient { get; private set; }

    /// <summary>
    /// All values are set once here; the private setters keep them fixed after construction.
    /// </summary>
    public GameResults(Guid gameID, PlayerResult local, PlayerResult remote, BattleReport battleReport, bool isFromMasterClient)
    {
        this.gameID = gameID;
        this.local = local;
        this.remote = remote;
        this.battleReport = battleReport;
        this.isFromMasterClient = isFromMasterClient;
    }
}
