using System;
using System.Globalization;

/// <summary>
/// The countries players come from, by their two-letter ISO code (as the server and the device
/// locale give it, in either case). The flag sprite is named after the lower-case code.
/// </summary>
public static class CountryData
{
    /// <summary>
    /// Null for an empty or unknown code.
    /// </summary>
    public static Country GetCountryForID(string id)
    {
        if (string.IsNullOrEmpty(id) || id.Length != 2)
        {
            return null;
        }
        try
        {
            RegionInfo region = new RegionInfo(id);
            return new Country { name = region.EnglishName, flag = region.TwoLetterISORegionName.ToLowerInvariant() };
        }
        catch (ArgumentException)
        {
            return null;
        }
    }
}
