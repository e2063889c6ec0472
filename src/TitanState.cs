/// <summary>
/// The states a titan figure animates, in the menu and in the match.
/// </summary>
public enum TitanState
{
    None,
    Idle,
    GameStart,
    GameStartAlt,
    Win,
    Lose,
    ManaPotion,
    ReactionNegative,
    ReactionPositive,
    SpellCast,
    Taunt,
    MenuIdle,
    Idle_Win,
    Idle_Lose
}
