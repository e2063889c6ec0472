/// <summary>
/// Whether a unit attacks; sent over the network as a byte.
/// </summary>
public enum UnitAttackType
{
    Melee,
    NoAttack
}
