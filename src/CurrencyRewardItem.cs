/*
 * A currency reward, titled by string IDs picked by currency and shown with that currency's icon.
 */
using UnityEngine;

public class CurrencyRewardItem : RewardItem
{
    public GameCurrencyConstants type;

    public override string RewardTitle
    {
        get
        {
            // Every currency but Gold takes the token titles.
            return type == GameCurrencyConstants.Gold ? Title(StringID.CELEBRATION_GOLD, StringID.CELEBRATION_GOLDS) : Title(StringID.CELEBRATION_SKINTOKEN, StringID.CELEBRATION_SKINTOKENS);
        }
    }

    public override string SpriteName
    {
        get
        {
            return type.Properties().IconName;
        }
    }
}
