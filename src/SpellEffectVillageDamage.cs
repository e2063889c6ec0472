/// <summary>
/// Damages the other village: a rolled boulder when it reaches the end of its lane, any other
/// spell once for each lane it reaches. The caster's machine sends it, so it counts once.
/// </summary>
public class SpellEffectVillageDamage : SpellEffect
{
    public int villageDamage;

    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {
    }

    public override void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target)
    {
    }

    public override void AffectLane(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }

    public override void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane)
    {
        if (villageDamage > 0)
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(caster.opponent.playerID, -villageDamage, PlayerStatType.Health, lane.laneID, true);
    }
}
