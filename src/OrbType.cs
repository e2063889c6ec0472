/// <summary>
/// The two kinds of orb a titan plays; sent over the network as a byte.
/// </summary>
public enum OrbType
{
    Unit,
    Spell
}
