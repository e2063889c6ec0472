/// <summary>
/// Items the player holds a count of and spends one at a time; the boosts count matches left.
/// </summary>
public enum ConsumableConstants
{
    ManaCharge,
    PowerCharge,
    BattlePointBoost,
    ExperienceBoost
}
