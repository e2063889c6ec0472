public partial class UIMappings
{
    /// <summary>
    /// Named only by a using of GameOverScreen; nothing of it is used.
    /// </summary>
    public static class Shared
    {
    }
}
