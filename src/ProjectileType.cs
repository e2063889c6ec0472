/// <summary>
/// The projectile a unit fires; Normal fires none. Sent over the network as a byte.
/// </summary>
public enum ProjectileType
{
    Normal,
    Arrow,
    FireballGreen
}
