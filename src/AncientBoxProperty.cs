using System;

/// <summary>
/// The look of an ancient box: shop icon and the model shown when it opens.
/// </summary>
[Serializable]
public class AncientBoxProperty
{
    public string ID = string.Empty;
    public string Icon = string.Empty;
    public string ResourceName = string.Empty;
}
