using System.Collections.Generic;
using InAppPurchase;
using Seltalio.IAP;

/// <summary>
/// The store's products as the shop shows them: packs of currency and titans, each pairing the
/// game server's product with the store's answer (price) for it.
/// </summary>
public class ShopProducts
{
    public List<CurrencyPack> CurrencyPacks = new List<CurrencyPack>();
    public List<TitanPack> TitanPacks = new List<TitanPack>();
    public List<IShopProduct> AllItems = new List<IShopProduct>();

    public interface IShopProduct
    {
        /// <summary>
        /// The store's product id.
        /// </summary>
        string ProductId { get; }
        /// <summary>
        /// The item manager's token for the product, sent with the purchase.
        /// </summary>
        string Token { get; }
        ProductRequestResultInfo Info { get; }
        string Description { get; }
        string LocalizedPrice { get; }
    }

    /// <summary>
    /// Texts come from the keys IAP_{store item}_TITLE and IAP_{store item}_DESCRIPTION.
    /// </summary>
    public abstract class ShopProduct : IShopProduct
    {
        protected readonly Product product;

        public ProductRequestResultInfo Info { get; private set; }

        protected ShopProduct(Product product, ProductRequestResultInfo info)
        {
            this.product = product;
            Info = info;
        }

        public string ProductId { get { return product.iapIdentifier; } }
        public string Token { get { return product.token; } }
        public string LocalizedPrice { get { return Info.localizedPrice ?? product.localizedPrice; } }
        public string Icon { get { return product.icon; } }
        public string Name { get { return Strings.Get(TextId("TITLE")); } }
        public string Description { get { return Strings.Get(TextId("DESCRIPTION")); } }

        private string TextId(string part)
        {
            return "IAP_" + (product.storeItemIdentifier ?? string.Empty).ToUpperInvariant() + "_" + part;
        }
    }

    /// <summary>
    /// Gold and tokens; a currency the product does not pay out has no entry.
    /// </summary>
    public class CurrencyPack : ShopProduct
    {
        public Dictionary<GameCurrencyConstants, CurrencyRewardItem> currencyRewards = new Dictionary<GameCurrencyConstants, CurrencyRewardItem>();

        public CurrencyPack(Product product, ProductRequestResultInfo info) : base(product, info)
        {
            if (product.goldPayout > 0)
            {
                currencyRewards.Add(GameCurrencyConstants.Gold, new CurrencyRewardItem { type = GameCurrencyConstants.Gold, Amount = product.goldPayout });
            }
            if (product.tokenPayout > 0)
            {
                currencyRewards.Add(GameCurrencyConstants.Token, new CurrencyRewardItem { type = GameCurrencyConstants.Token, Amount = product.tokenPayout });
            }
        }
    }

    public class TitanPack : ShopProduct
    {
        public TitanData TitanData { get; private set; }

        public TitanPack(Product product, ProductRequestResultInfo info, TitanData titanData) : base(product, info)
        {
            TitanData = titanData;
        }
    }

    /// <summary>
    /// Named by LocalPlayerManager's using alias; holds nothing.
    /// </summary>
    public class ShopItemsDescriptiveArguments
    {
    }
}
