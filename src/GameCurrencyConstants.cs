/// <summary>
/// The two in-game currencies; Convert maps them onto the server's CurrencyType.
/// </summary>
public enum GameCurrencyConstants
{
    Gold,
    Token
}
