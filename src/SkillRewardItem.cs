using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill unlock: the choices of one skill point group; GameData.Convert numbers them in Amount.
/// </summary>
public class SkillRewardItem : RewardItem
{
    public List<SkillPointData> items = new List<SkillPointData>();

    public override string RewardTitle
    {
        get
        {
            return Title(StringID.CELEBRATION_SKILL);
        }
    }
}
