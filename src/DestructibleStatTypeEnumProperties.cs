using Newtonsoft.Json;

/// <summary>
/// Static data of one stat as an ancient's upgrade shows it: texts, and the icon found by titan,
/// icon set and index. The gain text is a format whose {0} gets the signed change.
/// </summary>
public class DestructibleStatTypeEnumProperties
{
    public DestructibleStatType type;
    public int titanId;
    public UIMappings.KAssetManager.IconTypes iconType;
    public int iconIndex;
    public string LocalizedNameId = string.Empty;
    public string LocalizedDescriptionId = string.Empty;
    public string LocalizedGainId = string.Empty;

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

    [JsonIgnore]
    public string localizedGain
    {
        get
        {
            return Strings.Get(LocalizedGainId);
        }
    }
}
