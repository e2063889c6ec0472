/*
 * A skill point that changes one unit's hit points by hpModifier. Its name fills {0} with the
 * unit's localized name, and its description adds the modifier's absolute value as {1}.
 */
using UnityEngine;

public class SPUnitHPData : SkillPointData
{
    public UnitReference unit = new UnitReference();
    public int hpModifier;

    public override string localizedDescription
    {
        get
        {
            return string.Format(base.localizedDescription, InterfaceStaticData.GetOrbData(OrbType.Unit, unit.orbID).localizedName, Mathf.Abs(hpModifier));
        }
    }

    public override string localizedName
    {
        get
        {
            return string.Format(base.localizedName, InterfaceStaticData.GetOrbData(OrbType.Unit, unit.orbID).localizedName);
        }
    }
}
