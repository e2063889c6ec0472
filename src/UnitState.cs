/// <summary>
/// What a unit is doing; sent over the network as a byte, so keep the order.
/// </summary>
public enum UnitState
{
    None,
    Idle,
    Move,
    Attack,
    Capturing,
    Fortifying
}
