using UnityEngine;

/// <summary>
/// Raises the highest tier the player may buy of one upgradeable value, for titanData.
/// </summary>
public class UpgradeRewardItem : RewardItem
{
    public UpgradeablesConstants type;
    public TitanData titanData;

    public override string RewardTitle
    {
        get
        {
            switch (type)
            {
                case UpgradeablesConstants.HitPoints:
                    return Title(StringID.CELEBRATION_MAXHP);
                case UpgradeablesConstants.Mana:
                    return Title(StringID.CELEBRATION_MAXMANA);
                case UpgradeablesConstants.ManaChargeCapacity:
                    return Title(StringID.CELEBRATION_MAXMANA_CAPACITY);
                default:
                    return Title(StringID.CELEBRATION_TITAN_POWER_CAPACITY);
            }
        }
    }
}
