/// <summary>
/// An ancient of the static data with its upgrade steps. The default one stands for "no ancient":
/// its unit ID is -1, which StartMatch sends as none.
/// </summary>
public class AncientUnit
{
    public UnitData unitData = new UnitData { ID = -1 };
    public AncientProperties.AncientProperty metaData = new AncientProperties.AncientProperty();
}
