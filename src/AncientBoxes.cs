using System;
using System.Collections.Generic;

/// <summary>
/// Which AncientBoxProperty each ancient box (by its ID) uses.
/// </summary>
[Serializable]
public class AncientBoxes
{
    public List<AncientBoxSettings> settings = new List<AncientBoxSettings>();

    [Serializable]
    public class AncientBoxSettings
    {
        public string ID = string.Empty;
        public string AncientBoxProperty = string.Empty;
    }
}
