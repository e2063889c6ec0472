/// <summary>
/// The player's state of one ancient: its level (0: locked) and the tokens gathered towards the
/// next upgrade step.
/// </summary>
public class AncientUnitSelection
{
    public AncientUnit unit = new AncientUnit();
    public int UpgradeLevel;
    public int AncientTokens;
}
