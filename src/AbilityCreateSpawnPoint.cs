/*
 * Ability effect holding a unit reference and a parameter string; both activation methods have
 * empty bodies and change nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityCreateSpawnPoint : AbilityEffect {
    public UnitReference unit = new UnitReference();
    public string customParams = string.Empty;

    public override void Activate(UnitController owner, List<UnitController> targetList) {
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetLists) {

    }
}
