/*
 * Shared DTO enums for rewards, currencies, tournament participants, consumables, skills and
 * upgrades. Most start at 1, and some skip numbers. Each implicit member takes the previous value
 * plus one, so reordering members changes their numbers.
 */
namespace Seltalio.Titan.Service.DTO.Common
{
    public enum RewardType
    {
        Experience = 1,
        Gold = 2,
        HitPointUpgradeUnlock = 4,
        ManaUpgradeUnlock = 5,
        SkillUnlock = 6,
        ManaCharge = 7,
        PowerCharge = 8,
        Token = 9,
        BattlePoint = 10,
        BattlePointBooster = 11,
        ExperienceBooster = 12,
        TournamentRank = 13,
        TitanPowerCapacityUpgradeUnlock = 14,
        ManaChargeCapacityUpgradeUnlock = 15,
        ParagonExperience = 16,
        RatingPoints = 17,
        AncientUnitToken = 18,
        MysteryBox = 20
    }

    public enum CurrencyType
    {
        Gold = 1,
        /// <summary>
        /// Implicitly 2.
        /// </summary>
        Token
    }

    public enum TournamentParticipantType
    {
        ActivePlayer = 1,
        Friend,
        Random,
    }

    public enum ConsumableType
    {
        ManaCharge = 1,
        PowerCharge,
        AncientUnit,
        /// <summary>
        /// The explicit 5 leaves 4 unused, and BattlePointBoost follows as 6.
        /// </summary>
        ExperienceBoost = 5,
        BattlePointBoost,
    }

    public enum SkillType
    {
        None = 0,
        First = 1,
        Second = 2
    }

    public enum UpgradeType
    {
        HitPoints = 1,
        Mana,
        PowerChargeCapacity,
        ManaChargeCapacity
    }
}
