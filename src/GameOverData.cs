using System;

/// <summary>
/// What the game over screen shows of a finished match: its outcome, the rewards and its id (for
/// the double-up).
/// </summary>
public class GameOverData
{
    public PlayerResult.GameStateType GameState;
    public Rewards Rewards = new Rewards();
    public Guid GameId;
}
