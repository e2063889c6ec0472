/// <summary>
/// The kinds of match events DataLogger counts for the battle report.
/// </summary>
public enum FFEventType
{
    PowerBalanceChanged,
    EmoteSent
}
