/*
 * On client activation, links the owner to the first unit of the chosen side and lane targeting
 * whose unitID equals the reference's orbID. linkBoth decides whether that unit links back. Server
 * activation is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AbilityCreateUnitLink : AbilityEffect {
    public PlayerTargetType unitTargetType;
    public LaneTargetType laneTargetType;
    public bool linkBoth;

    public UnitReference unitLinkTarget = new UnitReference();

    public override void Activate(UnitController owner, List<UnitController> targetList) {
        List<UnitController> units = Singleton<UnitManager>.instance.GetUnits(owner.playerID, unitTargetType, owner.laneID, false, true, laneTargetType);

        for (int n = 0; n < units.Count; n++) {
            if (units[n].unitID == unitLinkTarget.orbID) {
                owner.unitLinkReference = units[n];
                // With linkBoth false the target's own link is set to null rather than left as it
                // was.
                units[n].unitLinkReference = linkBoth ? owner : null;
                break;
            }
        }
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList) { }
}
