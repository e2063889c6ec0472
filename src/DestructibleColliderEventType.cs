/// <summary>
/// Whether another destructible came into a collider or left it.
/// </summary>
public enum DestructibleColliderEventType
{
    Enter,
    Exit
}
