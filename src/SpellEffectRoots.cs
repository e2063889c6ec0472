/// <summary>
/// Roots the unit in place (it still attacks) for the spell's duration.
/// </summary>
public class SpellEffectRoots : SpellEffect
{
    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {
        target.conditions.AddCondition(new DestructibleRootCondition(spellData, 0, SpellEffectStatChange.GetDuration(spellData, caster)));
    }

    public override void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target)
    {
    }

    public override void AffectLane(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }

    public override void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }
}
