/// <summary>
/// Freezes the unit (no moving, no attacking) for the spell's duration.
/// </summary>
public class SpellEffectFreeze : SpellEffect
{
    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {
        // The duration is the spell's own plus the caster's skill bonus from
        // SpellEffectStatChange.GetDuration, so a base of 3 with a bonus of 1 freezes for 4.
        target.conditions.AddCondition(new DestructibleFreezeCondition(spellData, 0, SpellEffectStatChange.GetDuration(spellData, caster)));
    }

    /// <summary>
    /// Nothing happens here, so the freeze comes only from AffectUnit.
    /// </summary>
    public override void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target)
    {
    }

    /// <summary>
    /// Lanes take no freeze; only units hit by the spell do.
    /// </summary>
    public override void AffectLane(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }

    public override void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }
}
