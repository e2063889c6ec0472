/// <summary>
/// The clip a unit model plays while it stands, by its clip name.
/// </summary>
public enum IdleAnimationName
{
    idle
}
