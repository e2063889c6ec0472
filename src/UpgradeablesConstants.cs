/// <summary>
/// The titan values the player can upgrade; Convert maps them onto the server's UpgradeType.
/// </summary>
public enum UpgradeablesConstants
{
    HitPoints,
    Mana,
    PowerChargeCapacity,
    ManaChargeCapacity
}
