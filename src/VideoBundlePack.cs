using System.Collections.Generic;

/// <summary>
/// A bundle given for watching a video.
/// </summary>
public class VideoBundlePack : BundlePack
{
    public List<RewardItem> rewards = new List<RewardItem>();
}
