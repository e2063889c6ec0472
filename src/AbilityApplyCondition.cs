/*
 * Ability effect that, when activated on the client, adds a timed ImmuneToBoulder condition to its
 * owner using duration. Any other condition class does nothing, and server activation is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityApplyCondition : AbilityEffect {
    public DestructibleCondition.ConditionClasses conditionClass;
    public float duration = 1;

    public override void Activate(UnitController owner, List<UnitController> targetList) {
        switch (conditionClass) {
            case DestructibleCondition.ConditionClasses.ImmuneToBoulder: {
                    owner.conditions.AddCondition(new ImmuneToBoulderCondition(this, 0, duration));
                    break;
                }
        }
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList) { }
}
