/*
 * Data classes for in-app purchases, mapped to JSON through Newtonsoft.Json JsonProperty names.
 * Product describes a purchasable item and its gold and token payouts, and Purchase records a
 * transaction with its receipt.
 */
namespace Seltalio.IAP
{
	public class Product
	{
		/// <summary>
		/// is_consumable maps to an integer. The attribute lets Newtonsoft.Json fill this private
		/// field, and isConsumable exposes it as a bool.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("is_consumable")]
		private int _isConsumableInt;
        #region Runtime
        public Product()
        {

        }
        #endregion

		#region Server properties
		[Newtonsoft.Json.JsonProperty("store_item_identifier")]
		public string storeItemIdentifier
		{
			get;
			set;
		}

		[Newtonsoft.Json.JsonProperty("in_app_purchase_id")]
		public string iapIdentifier
		{
			get;
			set;
		}
		
		[Newtonsoft.Json.JsonProperty("icon")]
		public string icon
		{
			get;
			set;
		}
		
		[Newtonsoft.Json.JsonProperty("gold_payout")]
		public int goldPayout
		{
			get;
			set;
		}
		
		[Newtonsoft.Json.JsonProperty("token_payout")]
		public int tokenPayout
		{
			get;
			set;
		}
		
		[Newtonsoft.Json.JsonProperty("titan_id")]
		public int titanIdentifier
		{
			get;
			set;
		}
		
		[Newtonsoft.Json.JsonProperty("token")]
		public string token
		{
			get;
			set;
		}
		#endregion
		
		#region Business properties
		public string localizedTitleId
		{
			get;
			set;
		}
		
		public string localizedPrice
		{
			get;
			set;
		}
		
		public bool isConsumable
		{
			// Any nonzero value counts as consumable: 1 or 2 gives true, while 0 or an absent
			// field, which leaves the int at 0, gives false.
			get { return _isConsumableInt != 0; }
		}
		#endregion
		#region Debugging
		/// <summary>
		/// A null identifier or price is concatenated as empty text, so this never throws.
		/// </summary>
		public override string ToString()
		{
			return iapIdentifier + " price: " + localizedPrice;
		}
		#endregion
	}

	public class Purchase
	{
        public Purchase()
        {
        }
        
		[Newtonsoft.Json.JsonProperty("iap_id")]
		public string ProductId {
			get;
			set;
		}
		
		[Newtonsoft.Json.JsonProperty("s_token")]
		public string storeItemManagerToken {
			get;
			set;
		}

		[Newtonsoft.Json.JsonProperty("transaction_id")]
		public string transactionIdentifier {
			get;
			set;
		}
		
		[Newtonsoft.Json.JsonProperty("receipt_id")]
		public string receipt {
			get;
			set;
		}
	}
}
