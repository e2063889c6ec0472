using UnityEngine;

namespace Magic
{
    /// <summary>
    /// Opens the game's outside pages (privacy, support, the social page to share) in the device's
    /// browser. The addresses come from the online settings.
    /// </summary>
    public static class Wand
    {
        public static void OpenPrivacy(string url)
        {
            Application.OpenURL(url);
        }

        public static void OpenShare(string url)
        {
            Application.OpenURL(url);
        }
    }
}
