// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): this headless device
// has no Google account, so nobody is ever signed in.
namespace GooglePlayGames {
    public class PlayGamesPlatform {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public bool IsAuthenticated() { return false; }
    }
}
