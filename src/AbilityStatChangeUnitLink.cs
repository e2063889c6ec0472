/*
 * Applies a stat change to the unit linked to the owner, not to the owner itself.
 */
using System.Collections.Generic;

[System.Serializable]
public class AbilityStatChangeUnitLink : AbilityEffect
{
    public DestructibleStatType stat;
    public AmountPicker amount = new AmountPicker();
    public StatBlendMode blendMode = StatBlendMode.Multiply;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        // Without a linked unit, activation does nothing.
        if (owner.unitLinkReference == null) return;

        // Duration is float.MaxValue and the change is not permanent; normal immunity applies, but
        // conditional stat immunity is ignored.
        CoreGameTools.StatChange(this, owner.unitLinkReference, stat, amount.amount, blendMode, amount.disable,
            float.MaxValue, PlayerTargetType.None, LaneTargetType.Targeted,
            isPermanent: false, ignoreImmunity: false, ignoreConditionalStatImmunity: true);
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {

    }
}
