/*
 * A skill point that changes how many targets one spell affects, by targetAmountModifier. Its name
 * and description fill {0} with the spell's localized name, and the description shows the
 * modifier's absolute value as {1}.
 */
using UnityEngine;

public class SPSpellTargetCountData : SkillPointData
{
    public SpellReference spell = new SpellReference();
    public int targetAmountModifier;

    public override string localizedDescription
    {
        get
        {
            return string.Format(base.localizedDescription, InterfaceStaticData.GetOrbData(OrbType.Spell, spell.orbID).localizedName, Mathf.Abs(targetAmountModifier));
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
