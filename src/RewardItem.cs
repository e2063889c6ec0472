using Newtonsoft.Json;

/// <summary>
/// One reward of a given kind and amount. RewardTitle is a format whose {0} gets
/// GetAmountAsString(); a kind without its own title shows the amount alone.
/// </summary>
public class RewardItem
{
    public int Amount;

    [JsonIgnore]
    public virtual string RewardTitle
    {
        get
        {
            return "{0}";
        }
    }

    /// <summary>
    /// The sprite shown beside the amount in price and reward lists; none for most kinds.
    /// </summary>
    [JsonIgnore]
    public virtual string SpriteName
    {
        get
        {
            return string.Empty;
        }
    }

    public virtual string GetAmountAsString()
    {
        return Amount.ToString();
    }

    /// <summary>
    /// The singular text for an amount of one or a kind with no plural, else the plural.
    /// </summary>
    protected string Title(string singularId, string pluralId = null)
    {
        return Strings.Get(Amount == 1 || pluralId == null ? singularId : pluralId);
    }
}
