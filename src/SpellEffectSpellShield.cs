/// <summary>
/// Shields the unit against the spells of immuneTo (seen from the unit's side) and lifts the
/// freezes and roots on it. The shield stays on the unit.
/// </summary>
public class SpellEffectSpellShield : SpellEffect
{
    public PlayerTargetType immuneTo = PlayerTargetType.Enemy;

    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {
        target.conditions.RemoveConditions(typeof(DestructibleFreezeCondition));
        target.conditions.RemoveConditions(typeof(DestructibleRootCondition));
        target.conditions.AddCondition(new DestructibleSpellShieldCondition(spellData, 1, SpellEffectStatChange.GetDuration(spellData, caster), immuneTo));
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
