/// <summary>
/// A bundle of consumables bought for its Cost.
/// </summary>
public class PurchasebleBundlePack : BundlePack
{
}
