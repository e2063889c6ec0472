using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Static data of one upgradeable value. The value at tier t is startingUpgradeConstant +
/// t * upgradeMultipliers; prices[t] is what the step from tier t to t + 1 costs, so prices.Count
/// is the highest tier.
/// </summary>
public class UpgradeablesConstantsProperties
{
    public UpgradeablesConstants type;
    public int upgradeMultipliers;
    public int startingUpgradeConstant;
    public List<Dictionary<GameCurrencyConstants, int>> prices = new List<Dictionary<GameCurrencyConstants, int>>();
    public string LocalizedNameId = string.Empty;
    public string LocalizedDescriptionId = string.Empty;

    [JsonIgnore]
    public string localizedName
    {
        get
        {
            return Strings.Get(LocalizedNameId);
        }
    }

    [JsonIgnore]
    public string localizedDescription
    {
        get
        {
            return Strings.Get(LocalizedDescriptionId);
        }
    }
}
