/// <summary>
/// Battle points; Bonus is the part of them a booster added.
/// </summary>
public class BattlePointRewardItem : RewardItem
{
    public int Bonus;
}
