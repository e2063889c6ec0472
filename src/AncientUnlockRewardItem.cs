/*
 * A reward item carrying the ancient it unlocks, titled from the ancient-unlock celebration
 * strings.
 */
using UnityEngine;

public class AncientUnlockRewardItem : RewardItem
{
    public AncientUnit ancientUnit;

    public override string RewardTitle
    {
        get
        {
            return Title(StringID.CELEBRATION_ANCIENTUNLOCK, StringID.CELEBRATION_ANCIENTUNLOCKS);
        }
    }
}
