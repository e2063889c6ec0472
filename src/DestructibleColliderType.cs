/// <summary>
/// A destructible's body, or the reach of a ranged unit; sent over the network as a byte.
/// </summary>
public enum DestructibleColliderType
{
    Body,
    Range
}
