/*
 * Activation sets the owner's underground flag to the configured value through its behaviour
 * controller; the server side does nothing.
 */
using System.Collections.Generic;

public class AbilitySetIsUnderGround : AbilityEffect
{
    public bool isUnderground;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        owner.behaviourController.SetIsUnderGround(isUnderground);
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {

    }
}
