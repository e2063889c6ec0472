using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The text table: key to text, loaded once from the Resources data file at textAssetPath. A key
/// with no text shows the key itself, so a missing text is visible instead of blank.
/// </summary>
public static class Strings
{
    public static string textAssetPath = "Core/Static Data/strings";

    private static readonly Dictionary<string, string> table = Load();

    /// <summary>
    /// The language the table is in.
    /// </summary>
    public static class Language
    {
        public static string prefix = "en";
    }

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        string text;
        return table.TryGetValue(key, out text) ? text : key;
    }

    private static Dictionary<string, string> Load()
    {
        TextAsset asset = Resources.Load<TextAsset>(textAssetPath);
        if (asset == null)
        {
            return new Dictionary<string, string>();
        }
        return JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text) ?? new Dictionary<string, string>();
    }
}
