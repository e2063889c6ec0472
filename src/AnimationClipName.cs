/// <summary>
/// Clips of a unit model, by their clip names: attack, or attackMelee for units without it.
/// </summary>
public enum AnimationClipName
{
    attack,
    attackMelee
}
