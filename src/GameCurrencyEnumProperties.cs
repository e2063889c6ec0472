using Newtonsoft.Json;

/// <summary>
/// Static data of one currency: its name and the sprite shown beside prices.
/// </summary>
public class GameCurrencyEnumProperties
{
    public GameCurrencyConstants type;
    public string LocalizedNameId = string.Empty;
    public string IconName = string.Empty;

    [JsonIgnore]
    public string localizedName
    {
        get
        {
            return Strings.Get(LocalizedNameId);
        }
    }
}
