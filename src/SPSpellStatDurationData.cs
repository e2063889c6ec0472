/*
 * A skill point that changes one spell's stat duration by durationModifier. Its name and
 * description fill {0} with the spell's localized name, and the description shows the modifier's
 * absolute value as {1}.
 */
using UnityEngine;

public class SPSpellStatDurationData : SkillPointData
{
    public SpellReference spell = new SpellReference();
    public float durationModifier;

    public override string localizedDescription
    {
        get
        {
            return string.Format(base.localizedDescription, InterfaceStaticData.GetOrbData(OrbType.Spell, spell.orbID).localizedName, Mathf.Abs(durationModifier));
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
