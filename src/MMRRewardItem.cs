/// <summary>
/// A change of the matchmaking rating.
/// </summary>
public class MMRRewardItem : RewardItem
{
}
