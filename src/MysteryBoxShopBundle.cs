using System.Collections.Generic;

/// <summary>
/// An ancient box offered in the shop; ID names it to the server and in the box settings.
/// </summary>
public class MysteryBoxShopBundle : BundlePack
{
    public string ID = string.Empty;

    /// <summary>
    /// What the box may hold, as its rewards popup lists it: what it may give, and what it always
    /// gives.
    /// </summary>
    public List<RewardsPopupItem> ChanceRewards = new List<RewardsPopupItem>();
    public List<RewardsPopupItem> GuaranteedRewards = new List<RewardsPopupItem>();

    /// <summary>
    /// One line of the box's possible contents as its rewards popup lists them.
    /// </summary>
    public class RewardsPopupItem
    {
        public string NameId = string.Empty;
        public string IconName = string.Empty;
    }
}
