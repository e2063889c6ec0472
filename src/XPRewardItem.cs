using System.Collections.Generic;

/// <summary>
/// Experience of one kind; bonusXps holds the parts of Amount (0: base, 1: bonus).
/// </summary>
public class XPRewardItem : RewardItem
{
    public LocalPlayer.ExperienceType type;
    public Dictionary<int, int> bonusXps = new Dictionary<int, int>();
}
