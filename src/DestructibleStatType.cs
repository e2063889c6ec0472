/// <summary>
/// The stats a unit, cannon or village carries; ManaCost is read from the unit's cost.
/// </summary>
public enum DestructibleStatType
{
    None,
    Health,
    Damage,
    AttackSpeed,
    MovementSpeed,
    Range,
    VillageDamage,
    ManaCost,
    ManaPrAttack,
    HeadCount
}
