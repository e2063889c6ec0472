/*
 * Maps the game's enums to the server's and back, and looks up each value's static data in the
 * GameData that GameManager holds. Each conversion names every case but one, and its default
 * branch returns that last value. Each Properties method shares Find, so a missing table or key
 * gives a fresh object with only its type set instead of null.
 */
using System.Collections.Generic;
using Seltalio.Titan.Service.DTO.Common;

/// <summary>
/// Conversions between the game's enums and the server's, and the static data (properties) of
/// each enum value as the loaded GameData holds it.
/// </summary>
public static class TitanExtensions
{
    public static CurrencyType Convert(this GameCurrencyConstants currency)
    {
        // Every value other than Gold, including any added later, becomes Token.
        return currency == GameCurrencyConstants.Gold ? CurrencyType.Gold : CurrencyType.Token;
    }

    public static ConsumableType Convert(this ConsumableConstants consumable)
    {
        switch (consumable)
        {
            case ConsumableConstants.ManaCharge:
                return ConsumableType.ManaCharge;
            case ConsumableConstants.PowerCharge:
                return ConsumableType.PowerCharge;
            case ConsumableConstants.BattlePointBoost:
                return ConsumableType.BattlePointBoost;
            // ExperienceBoost and any value not named above end up here.
            default:
                return ConsumableType.ExperienceBoost;
        }
    }

    public static UpgradeType Convert(this UpgradeablesConstants upgrade)
    {
        switch (upgrade)
        {
            case UpgradeablesConstants.HitPoints:
                return UpgradeType.HitPoints;
            case UpgradeablesConstants.Mana:
                return UpgradeType.Mana;
            case UpgradeablesConstants.PowerChargeCapacity:
                return UpgradeType.PowerChargeCapacity;
            // ManaChargeCapacity and any unnamed value land here.
            default:
                return UpgradeType.ManaChargeCapacity;
        }
    }

    /// <summary>
    /// Inverse of the conversion above, so a round trip keeps each of the four named values.
    /// </summary>
    public static UpgradeablesConstants Convert(this UpgradeType upgrade)
    {
        switch (upgrade)
        {
            case UpgradeType.HitPoints:
                return UpgradeablesConstants.HitPoints;
            case UpgradeType.Mana:
                return UpgradeablesConstants.Mana;
            case UpgradeType.PowerChargeCapacity:
                return UpgradeablesConstants.PowerChargeCapacity;
            default:
                return UpgradeablesConstants.ManaChargeCapacity;
        }
    }

    public static GameCurrencyEnumProperties Properties(this GameCurrencyConstants currency)
    {
        // The fallback is a new object on each call, so changes made to it never reach GameData.
        return Find(GameManager.instance.GameData.GameCurrencyEnumProperties, currency) ?? new GameCurrencyEnumProperties { type = currency };
    }

    public static ConsumableConstantsProperties Properties(this ConsumableConstants consumable)
    {
        return Find(GameManager.instance.GameData.ConsumablesEnumProperties, consumable) ?? new ConsumableConstantsProperties { type = consumable };
    }

    public static UpgradeablesConstantsProperties Properties(this UpgradeablesConstants upgrade)
    {
        return Find(GameManager.instance.GameData.UpgradablesEnumProperties, upgrade) ?? new UpgradeablesConstantsProperties { type = upgrade };
    }

    public static DestructibleStatTypeEnumProperties Properties(this DestructibleStatType statType)
    {
        return Find(GameManager.instance.GameData.DestructibleStatTypeEnumProperties, statType) ?? new DestructibleStatTypeEnumProperties { type = statType };
    }

    /// <summary>
    /// The id the server knows a skin by: e.g. titan 2, skin index 3 gives 203.
    /// </summary>
    public static int CombinedSkinId(int titanId, int skinId)
    {
        // The result is unique only while skinId stays within 0 to 99: titan 2 with skin 100 gives
        // 300, the same as titan 3 with skin 0.
        return titanId * 100 + skinId;
    }

    private static TValue Find<TKey, TValue>(Dictionary<TKey, TValue> properties, TKey key) where TValue : class
    {
        TValue value;
        // A null dictionary and a missing key both return null, which each caller replaces with a
        // default.
        return properties != null && properties.TryGetValue(key, out value) ? value : null;
    }
}
