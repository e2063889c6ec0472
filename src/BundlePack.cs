using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Defines a set of stuff player currently doesn't have and has to buy in the single operation.
/// </summary>
public class BundlePack : ILocalizedDataObject
{
	public int BundleId = -1;
	/// <summary>
	/// Maps each consumable to the count granted when the bundle is bought.
	/// </summary>
	public Dictionary<ConsumableConstants, int> Consumables = new Dictionary<ConsumableConstants, int>();
	/// <summary>
	/// Price per currency; all entries are charged together in the single purchase.
	/// </summary>
	public Dictionary<GameCurrencyConstants, int> Cost = new Dictionary<GameCurrencyConstants, int>();

	public string LocalizedOwnedId = string.Empty;
	public string LocalizedHeaderId = string.Empty;
	public string LocalizedNameId = string.Empty;
	public string LocalizedDescriptionId = string.Empty;
	public List<string> icons = new List<string>();

	/// <summary>
	/// Gets the localized name
	/// </summary>
	[JsonIgnore]
	public virtual string localizedName
	{
		get
		{
			return Strings.Get( LocalizedNameId );
		}
	}

	/// <summary>
	/// Gets the localized description
	/// </summary>
	[JsonIgnore]
	public virtual string localizedDescription
	{
		get
		{
			return Strings.Get( LocalizedDescriptionId );
		}
	}

	/// <summary>
	/// Gets the localized header
	/// </summary>
	[JsonIgnore]
	public virtual string LocalizedHeader
	{
		get
		{
			return Strings.Get( LocalizedHeaderId );
		}
	}

	/// <summary>
	/// Gets the localized owned text
	/// </summary>
	[JsonIgnore]
	public virtual string LocalizedOwned
	{
		get
		{
			return Strings.Get( LocalizedOwnedId );
		}
	}

	/// <summary>
	/// Inits the multilingual strings with appropriate defaults, if none were specified by the user
	/// </summary>
	public void InitStrings()
	{
		// Blank ids fall back to keys built from BundleId, e.g. BundleId 7 gives "BUNDLE_7_NAME";
		// a bundle left at -1 gets "BUNDLE_-1_NAME".
		LocalizedNameId = string.IsNullOrEmpty( LocalizedNameId ) ? "BUNDLE_" + BundleId + "_NAME" : LocalizedNameId;
		// Header and owned ids get no default and stay empty unless they were set.
		LocalizedDescriptionId = string.IsNullOrEmpty( LocalizedDescriptionId ) ? "BUNDLE_" + BundleId + "_DESCRIPTION" : LocalizedDescriptionId;
	}
}
