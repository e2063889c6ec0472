/*
 * Attribute that tags a field with the trigger types it belongs to. IsTriggerDefined scans the
 * array in order and returns true on the first match.
 */
using System;

public class AbilityTriggerTypes : Attribute
{
    public AbilityTriggerTypes(params UnitAbility.TriggerType[] triggers)
    {
        this.triggers = triggers;
    }

    public UnitAbility.TriggerType[] triggers { get; private set; }

    public bool IsTriggerDefined(UnitAbility.TriggerType trigger)
    {
        for(int i = 0; i < triggers.Length; i++)
        {
            if (this.triggers[i] == trigger) return true;
        }

        return false;
    }
}
