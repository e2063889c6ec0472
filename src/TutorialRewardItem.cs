using UnityEngine;

/// <summary>
/// A unit or spell the tutorial hands over.
/// </summary>
public class TutorialRewardItem : RewardItem
{
    public IOrbData item;

    public override string RewardTitle
    {
        get
        {
            return Title(StringID.CELEBRATION_TUTORIAL);
        }
    }
}
