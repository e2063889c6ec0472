// TEMPORARY (after-match and tutorial cluster, issues 9 and 13): declarations of other clusters'
// classes that the lobby, the results screens and the tutorial need to compile, only the members
// they use, as src's callers use them. The lead deletes this file at merge; the real ones take over.
using System;
using UnityEngine;

// ---- social (shop and tournaments): the manager GameManager holds ----
public class SocialManager
{
    public Texture GetProfilePicture() { throw null; }
}

// ---- shop: the game's ad managers over the ad service ----
public class VideoAdsManager : Lanveren<VideoAdsManager>
{
    public Action OnVideoWatched;
    public bool isInitialized { get { throw null; } }
    public bool IsVideoAvailable() { throw null; }
    public void TryCachingVideosAgain() { throw null; }
    public bool PlayVideoIfAvailable() { throw null; }
}

public class ScreenAdsManager : Lanveren<ScreenAdsManager>
{
    public void SetAllowCache(bool allow) { throw null; }
}
