using UnityEngine;

/// <summary>
/// An ancient box to open; property is its look, found through the box settings.
/// </summary>
public class AncientBoxRewardItem : RewardItem
{
    public string AncientBoxId;
    public AncientBoxProperty property = new AncientBoxProperty();

    public override string RewardTitle
    {
        get
        {
            return Title(StringID.CELEBRATION_MYSTERY_BOX);
        }
    }
}
