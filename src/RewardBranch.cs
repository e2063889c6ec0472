/*
 * Gathers reward items into one branch. The constructor puts one zero entry for each currency,
 * experience, upgradeable and consumable type into the dictionaries, using LocalPlayer's type
 * lists. Add then appends each item to RewardList and folds it into the total for its kind, chosen
 * by its runtime type. operator + builds a new branch by passing both branches' lists through Add,
 * so every total is rebuilt from the items.
 */
using System.Collections.Generic;

/// <summary>
/// The rewards of one source (a Rewards list type). RewardList keeps every item as added; the
/// other members sum them by kind, with every key present, so callers can read any kind without a
/// check.
/// </summary>
public class RewardBranch
{
    public List<RewardItem> RewardList = new List<RewardItem>();
    public BattlePointRewardItem BattlePointRewardItem = new BattlePointRewardItem();
    public SkillRewardItem SkillRewardItem = new SkillRewardItem();
    public MMRRewardItem MMRRewardItem = new MMRRewardItem();
    public IDictionary<GameCurrencyConstants, int> CurrencyRewardItems = new Dictionary<GameCurrencyConstants, int>();
    public IDictionary<LocalPlayer.ExperienceType, XPRewardItem> XPRewardItems = new Dictionary<LocalPlayer.ExperienceType, XPRewardItem>();
    public IDictionary<UpgradeablesConstants, UpgradeRewardItem> UpgradeRewardItems = new Dictionary<UpgradeablesConstants, UpgradeRewardItem>();
    public IDictionary<ConsumableConstants, ConsumableRewardItem> ConsumableRewarditems = new Dictionary<ConsumableConstants, ConsumableRewardItem>();
    public List<AncientTokenRewardItem> AncientunitTokenRewardItems = new List<AncientTokenRewardItem>();

    public RewardBranch()
    {
        // Add reads these dictionaries through the indexer, so a type missing from LocalPlayer's
        // lists would throw KeyNotFoundException there rather than start a new total.
        foreach (GameCurrencyConstants type in LocalPlayer.GameCurrencyTypes)
        {
            CurrencyRewardItems.Add(type, 0);
        }
        foreach (LocalPlayer.ExperienceType type in LocalPlayer.ExperienceTypes)
        {
            XPRewardItems.Add(type, new XPRewardItem { type = type });
        }
        foreach (UpgradeablesConstants type in LocalPlayer.UpgradeablesTypes)
        {
            UpgradeRewardItems.Add(type, new UpgradeRewardItem { type = type });
        }
        foreach (ConsumableConstants type in LocalPlayer.ConsumableTypes)
        {
            ConsumableRewarditems.Add(type, new ConsumableRewardItem { type = type });
        }
    }

    public void Add(RewardItem item)
    {
        RewardList.Add(item);
        // The checks run in this order and an item is summed only under the first kind it matches.
        // An item of no listed kind is still kept in RewardList but counts toward no total.
        if (item is CurrencyRewardItem)
        {
            CurrencyRewardItems[((CurrencyRewardItem)item).type] += item.Amount;
        }
        else if (item is XPRewardItem)
        {
            XPRewardItem xp = (XPRewardItem)item;
            XPRewardItem sum = XPRewardItems[xp.type];
            sum.Amount += xp.Amount;
            // Bonus XP is merged by key, and a key not yet in the sum reads as 0 through
            // TryGetValue. For example, bonuses {1:5} and then {1:3, 2:4} give {1:8, 2:4}.
            foreach (KeyValuePair<int, int> bonus in xp.bonusXps)
            {
                int amount;
                sum.bonusXps.TryGetValue(bonus.Key, out amount);
                sum.bonusXps[bonus.Key] = amount + bonus.Value;
            }
        }
        else if (item is BattlePointRewardItem)
        {
            BattlePointRewardItem.Amount += item.Amount;
            BattlePointRewardItem.Bonus += ((BattlePointRewardItem)item).Bonus;
        }
        else if (item is MMRRewardItem)
        {
            MMRRewardItem.Amount += item.Amount;
        }
        else if (item is SkillRewardItem)
        {
            SkillRewardItem.Amount += item.Amount;
            SkillRewardItem.items.AddRange(((SkillRewardItem)item).items);
        }
        else if (item is UpgradeRewardItem)
        {
            UpgradeRewardItem upgrade = (UpgradeRewardItem)item;
            UpgradeRewardItems[upgrade.type].Amount += upgrade.Amount;
            // titanData is not summed: the last upgrade item added for a type replaces the earlier
            // one.
            UpgradeRewardItems[upgrade.type].titanData = upgrade.titanData;
        }
        else if (item is ConsumableRewardItem)
        {
            ConsumableRewarditems[((ConsumableRewardItem)item).type].Amount += item.Amount;
        }
        else if (item is AncientTokenRewardItem)
        {
            // Ancient tokens are kept one by one rather than summed into a total.
            AncientunitTokenRewardItems.Add((AncientTokenRewardItem)item);
        }
    }

    /// <summary>
    /// A new branch holding the items of both, in order.
    /// </summary>
    public static RewardBranch operator +(RewardBranch first, RewardBranch second)
    {
        // Starting from a new branch gives the result its own zeroed totals, so both operands'
        // totals stay as they were.
        RewardBranch result = new RewardBranch();
        foreach (RewardItem item in first.RewardList)
        {
            result.Add(item);
        }
        foreach (RewardItem item in second.RewardList)
        {
            result.Add(item);
        }
        return result;
    }
}
