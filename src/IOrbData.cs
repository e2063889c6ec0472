/// <summary>
/// What a unit or a spell shows as an orb in the hand and the deck.
/// </summary>
public interface IOrbData
{
    OrbType orbType { get; }
    int orbID { get; }
    int orbCost { get; }
    int orbRarity { get; }
    string orbReferenceName { get; }
    bool orbIsAncient { get; }
    AIOrbData aiOrbData { get; }
    string localizedName { get; }
    string localizedDescription { get; }
}
