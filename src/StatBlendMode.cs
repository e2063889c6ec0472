/// <summary>
/// How a stat change meets the base value: added to it or multiplied with it.
/// </summary>
public enum StatBlendMode
{
    Add,
    Multiply
}
