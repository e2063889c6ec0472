/// <summary>
/// Whose units an effect reaches, seen from the player who causes it.
/// </summary>
public enum PlayerTargetType
{
    None,
    Friendly,
    Enemy,
    All
}
