/// <summary>
/// The impact effect shown where a spell lands; None shows nothing.
/// </summary>
public enum SpellVisualEffectType
{
    None,
    Hex,
    FreezeImpact,
    Heal,
    GeniePower
}
