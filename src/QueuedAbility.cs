/*
 * Records one ability invocation: the owner, an index into its static unit data abilities, and
 * targets resolved from byte IDs by UnitManager at construction. Resolve hands the record to the
 * owner's ability controller.
 */
using System.Collections.Generic;

[System.Serializable]
public class QueuedAbility
{
    public QueuedAbility(UnitController owner, int abilityIndex, byte[] targets)
    {
        this.owner = owner;

        this.targetList = Singleton<UnitManager>.instance.GetUnits(targets);
        this.abilityIndex = abilityIndex;
    }

    public UnitController owner { get; private set; }
    public List<UnitController> targetList { get; private set; }
    public int abilityIndex { get; private set; }

    /// <summary>
    /// Read from static unit data by unitID on each access, not from the owner's ability
    /// controller.
    /// </summary>
    public UnitAbility unitAbility { get { return InterfaceStaticData.GetUnitData(owner.unitID).unitAbilities[this.abilityIndex]; } }

    public void Resolve()
    {
        owner.abilityController.InvokeAbility(this);
    }
}
