/// <summary>
/// Changes a stat by amount (StatBlendMode.Add) or by a factor (Multiply), or disables it, for the
/// spell's duration. Health changes at once on the units the spell reaches (a negative amount is
/// damage). Other stats go on the lanes as conditions for lane-condition spells (they act on the
/// side the spell aims at while it lasts), and on the units hit for spells that roll or sweep.
/// The caster's skills add to the amount and the duration.
/// </summary>
public class SpellEffectStatChange : SpellEffect
{
    public DestructibleStatType statType;
    public float amount;
    public StatBlendMode blendMode = StatBlendMode.Add;
    public bool disable;

    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {
        if (statType == DestructibleStatType.Health)
        {
            int change = (int)GetAmount(spellData, caster);
            target.ChangeHealth(null, change);
            InGameEvents.SpellStatChange(caster.isLocalPlayer, spellData.ID, change);
            return;
        }
        if (IsLaneCondition(spellData))
            return;
        target.conditions.AddCondition(new DestructibleStatCondition(spellData, GetAmount(spellData, caster), disable, GetDuration(spellData, caster),
            statType, PlayerTargetType.None, LaneTargetType.None, false, null, blendMode, caster));
    }

    public override void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target)
    {
    }

    public override void AffectLane(SpellData spellData, PlayerController caster, LaneController lane)
    {
        if (statType == DestructibleStatType.Health || !IsLaneCondition(spellData))
            return;
        lane.conditionController.AddCondition(new DestructibleStatCondition(spellData, GetAmount(spellData, caster), disable, GetDuration(spellData, caster),
            statType, ((UnitSpellData)spellData).playerTarget, LaneTargetType.Targeted, false, null, blendMode, caster));
    }

    public override void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane)
    {
    }

    /// <summary>
    /// The amount skill strengthens the change: it adds to its size for Add and to the factor for
    /// Multiply.
    /// </summary>
    float GetAmount(SpellData spellData, PlayerController caster)
    {
        float modifier = caster.skillPointManager.GetSpellStatChangeAmount(spellData.ID);
        if (blendMode == StatBlendMode.Add)
            return amount + (amount < 0f ? -modifier : modifier);
        return amount + modifier;
    }

    public static float GetDuration(SpellData spellData, PlayerController caster)
    {
        return spellData.GetDuration() + caster.skillPointManager.GetSpellStatChangeDuration(spellData.ID);
    }

    static bool IsLaneCondition(SpellData spellData)
    {
        UnitSpellData unitSpell = spellData as UnitSpellData;
        return unitSpell != null && unitSpell.propagation.type == SpellPropagationType.LaneCondition;
    }
}
