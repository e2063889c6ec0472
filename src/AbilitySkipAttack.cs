/*
 * Activation calls SkipAttack on the owner; the server side does nothing.
 */
using System.Collections.Generic;

public class AbilitySkipAttack : AbilityEffect
{
    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        owner.SkipAttack();
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {

    }
}
