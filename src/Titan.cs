using System.Collections.Generic;

/// <summary>
/// A playable titan of the static data with its units, spells (in tutorial order) and skins. The
/// server's record of an owned titan is the DTO Seltalio.Titan.Service.DTO.Common.Titan.
/// </summary>
public class Titan
{
    public TitanData titanData;
    public List<UnitData> units = new List<UnitData>();
    public List<SpellData> spells = new List<SpellData>();
    public List<TitanSkinData> skins = new List<TitanSkinData>();
}
