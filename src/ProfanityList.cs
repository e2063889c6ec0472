using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Words a player name may not contain.
/// </summary>
[Serializable]
public class ProfanityList
{
    public List<string> List = new List<string>();

    /// <summary>
    /// Lower-cased, trimmed, each word once, and only words that fit in a name of maxLength
    /// characters, since longer ones can never be found in one.
    /// </summary>
    public static List<string> GetOptimizedList(List<string> list, int maxLength)
    {
        return list.Where(x => !string.IsNullOrEmpty(x)).Select(x => x.Trim().ToLowerInvariant()).Where(x => x.Length > 0 && x.Length <= maxLength).Distinct().ToList();
    }
}
