/// <summary>
/// How strongly a skin change is shown: not at all, a colour flash, or a flash with particles.
/// </summary>
public enum SkinChangeVFXIntensity
{
    None,
    FlashColorOnly,
    FlashColorAndParticles
}
