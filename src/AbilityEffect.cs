using System.Collections.Generic;

/// <summary>
/// One effect of a unit ability, read from the static data by its $type. Activate runs on every
/// peer when the ability resolves; ActivateServer runs on the master only and sends what must be
/// decided once.
/// </summary>
public abstract class AbilityEffect
{
    public abstract void Activate(UnitController owner, List<UnitController> targetList);
    public abstract void ActivateServer(UnitController owner, List<UnitController> targetList);
}
