/// <summary>
/// The stats of a player in a match; sent over the network as an int.
/// </summary>
public enum PlayerStatType
{
    Health,
    Mana,
    ManaPotion,
    TitanPower
}
