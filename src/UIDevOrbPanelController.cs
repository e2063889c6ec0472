using UnityEngine;

/// <summary>
/// The developer's orb panel, shown in dev mode instead of the orb bar: it lists every unit and
/// spell of the local player's titan, each with its cost.
/// </summary>
public class UIDevOrbPanelController : Singleton<UIDevOrbPanelController>
{
    public void Init(PlayerController player)
    {
        TitanData titan = InterfaceStaticData.GetTitanData(player.settings.titanID);
        foreach (UnitReference unit in titan.units)
            AddEntry(InterfaceStaticData.GetUnitData(unit.orbID));
        foreach (SpellReference spell in titan.spells)
            AddEntry(InterfaceStaticData.GetSpellData(spell.orbID));
        gameObject.SetActive(true);
    }

    private void AddEntry(IOrbData orb)
    {
        UILabel label = NGUITools.AddChild(gameObject).AddComponent<UILabel>();
        label.name = orb.orbReferenceName;
        label.text = orb.localizedName + " (" + orb.orbCost + ")";
    }
}
