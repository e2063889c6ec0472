using System;

/// <summary>
/// A spell cast on a cannon (e.g. taking it over) rather than on the units of a lane.
/// </summary>
[Serializable]
public class CannonSpellData : SpellData
{
    public float duration;
    public SpellEffect[] effects = new SpellEffect[0];

    public override float GetDuration()
    {
        return duration;
    }
}
