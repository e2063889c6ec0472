/// <summary>
/// Moves the unit along its lane by distance (negative: back towards its own village) at speed
/// (at once without one). The caster's machine sends the move, so it happens once.
/// </summary>
public class SpellEffectMove : SpellEffect
{
    public float distance;
    public float speed;

    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {
    }

    public override void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target)
    {
        NetworkSingleTon<UnitNetworkController>.instance.MoveUnit(target.networkID, target.laneT + distance, speed);
    }

    public override void AffectLane(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }

    public override void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }
}
