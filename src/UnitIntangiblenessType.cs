/// <summary>
/// Whether a unit can be hit; sent over the network as a byte.
/// </summary>
public enum UnitIntangiblenessType
{
    None,
    Intangible
}
