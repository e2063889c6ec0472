/*
 * A skill point that holds one numeric modifier for a game-wide setting chosen by type. Its
 * description formats in the absolute value, so -2 and 2 both show as 2.
 */
using UnityEngine;

public class SPDefaultModifierData : SkillPointData
{
    public SPModifierType type;
    public float modifier;

    public override string localizedDescription
    {
        get
        {
            return string.Format(base.localizedDescription, Mathf.Abs(modifier));
        }
    }

    public enum SPModifierType
    {
        None,
        UnitCaptureTime,
        ManaPotionAmount,
        StartingMana,
        AncientOrbCost,
        AncientOrbHP,
        OverchargeDamage,
        UnitVillageDamage
    }
}
