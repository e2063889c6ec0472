/*
 * A reward of one consumable, whose title is picked by the consumable's type as a pair of string
 * IDs given to Title.
 */
using UnityEngine;

public class ConsumableRewardItem : RewardItem
{
    public ConsumableConstants type;

    public override string RewardTitle
    {
        get
        {
            switch (type)
            {
                case ConsumableConstants.ManaCharge:
                    return Title(StringID.CELEBRATION_MANACHARGE, StringID.CELEBRATION_MANACHARGES);
                case ConsumableConstants.PowerCharge:
                    return Title(StringID.CELEBRATION_POWERCHARGE, StringID.CELEBRATION_POWERCHARGES);
                case ConsumableConstants.BattlePointBoost:
                    return Title(StringID.CELEBRATION_BP_BOOSTER, StringID.CELEBRATION_BP_BOOSTERS);
                // ExperienceBoost, the enum's one member left, ends here, as would any value
                // outside the enum.
                default:
                    return Title(StringID.CELEBRATION_XP_BOOSTER, StringID.CELEBRATION_XP_BOOSTERS);
            }
        }
    }
}
