/*
 * A skill point that changes one spell's cost by costModifier. Its name fills {0} with the spell's
 * localized name, and its description adds the modifier's absolute value as {1}.
 */
using UnityEngine;

public class SPSpellCostData : SkillPointData
{
    public SpellReference spell = new SpellReference();
    public int costModifier;

    public override string localizedDescription
    {
        get
        {
            return string.Format(base.localizedDescription, InterfaceStaticData.GetOrbData(OrbType.Spell, spell.orbID).localizedName, Mathf.Abs(costModifier));
        }
    }

    public override string localizedName
    {
        get
        {
            return string.Format(base.localizedName, InterfaceStaticData.GetOrbData(OrbType.Spell, spell.orbID).localizedName);
        }
    }
}
