using System.Collections.Generic;

/// <summary>
/// Changes a stat. Health changes at once on the units the aura selects around the owner (the
/// owner itself when aura is None), e.g. a heal of friends or a drain of enemies. Any other stat
/// becomes a condition on the owner, which the aura and auraLaneTarget project onto other units.
/// </summary>
public class AbilityStatChange : AbilityEffect
{
    public DestructibleStatType stat;
    public AmountPicker amount = new AmountPicker();
    public StatBlendMode blendMode = StatBlendMode.Multiply;
    public float duration;
    public bool isPermanent;
    public PlayerTargetType aura;
    public LaneTargetType auraLaneTarget = LaneTargetType.Targeted;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        if (stat != DestructibleStatType.Health)
        {
            CoreGameTools.StatChange(this, owner, stat, amount.amount, blendMode, amount.disable, duration,
                aura, auraLaneTarget, isPermanent, ignoreImmunity: false, ignoreConditionalStatImmunity: false);
            return;
        }

        List<UnitController> units = aura == PlayerTargetType.None ? new List<UnitController> { owner } :
            Singleton<UnitManager>.instance.GetUnits(owner.playerID, aura, owner.laneID, true, false, auraLaneTarget);
        for (int i = 0; i < units.Count; i++)
        {
            units[i].ChangeHealth(null, (int)amount.amount);
        }
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {
    }
}
