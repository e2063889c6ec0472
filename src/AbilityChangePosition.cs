/*
 * Ability effect that, on the server only, asks the unit network controller to move the owner to
 * targetLaneT at travelSpeed. The move is skipped when any target has an AbilityEatTarget effect.
 */
using System.Collections.Generic;

public class AbilityChangePosition : AbilityEffect {
    public float targetLaneT;
    public float travelSpeed;

    public override void Activate(UnitController owner, List<UnitController> targetList) {

    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList) {
        for (int n = 0; n < targetList.Count; n++) {
            if (targetList[n].abilityController.HasAbilityEffect(typeof(AbilityEatTarget)))
                return;
        }

        NetworkSingleTon<UnitNetworkController>.instance.MoveUnit(owner.networkID, targetLaneT, travelSpeed);
    }
}
