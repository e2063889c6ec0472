using System;
using Newtonsoft.Json;

/// <summary>
/// A tip shown after a match, with the icon found by titan, icon set and index.
/// </summary>
[Serializable]
public class GameplayTips
{
    public int titanId;
    public UIMappings.KAssetManager.IconTypes iconType;
    public int iconIndex;
    public string LocalizedTipId = string.Empty;

    [JsonIgnore]
    public string LocalizedTip
    {
        get
        {
            return Strings.Get(LocalizedTipId);
        }
    }
}
