// TEMPORARY (after-match and tutorial cluster, issues 9 and 13): declarations of other clusters'
// classes that the lobby, the results screens and the tutorial need to compile, only the members
// they use, as src's callers use them. The lead deletes this file at merge; the real ones take over.
using System;
using UnityEngine;

// ---- social (issue 12): the manager GameManager holds ----
public class SocialManager
{
    public Texture GetProfilePicture() { throw null; }
}

// ---- shop: the game's ad managers over the ad service (issue 11) ----
public class VideoAdsManager : MonoBehaviour
{
    public static VideoAdsManager instance;
    public bool isInitialized;
    public Action OnVideoWatched;
    public bool IsVideoAvailable() { throw null; }
    public void TryCachingVideosAgain() { throw null; }
    public bool PlayVideoIfAvailable() { throw null; }
}

public class ScreenAdsManager : MonoBehaviour
{
    public static ScreenAdsManager instance;
    public void SetAllowCache(bool allow) { throw null; }
}
