/// <summary>
/// The animation controller a unit model uses.
/// </summary>
public enum AnimControllerType
{
    Default
}
