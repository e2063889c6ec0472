/*
 * A skill point that changes one unit's cost by costModifier. Its name fills {0} with the unit's
 * localized name, and its description adds the modifier's absolute value as {1}.
 */
using UnityEngine;

public class SPUnitCostData : SkillPointData
{
    public UnitReference unit = new UnitReference();
    public int costModifier;

    public override string localizedDescription
    {
        get
        {
            return string.Format(base.localizedDescription, InterfaceStaticData.GetOrbData(OrbType.Unit, unit.orbID).localizedName, Mathf.Abs(costModifier));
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
