using System;

using InAppPurchase;

using Newtonsoft.Json;

using Seltalio.Common.HTTP;

namespace Seltalio.Common.Backend.PurchaseValidation {

	/// <summary>
	/// The purchase validation service: posts the product and the store receipt as JSON to its
	/// address and reads back whether the receipt is valid and the purchase token the game server
	/// pays out against. Any failure counts as an invalid receipt without a token.
	/// </summary>
	public class PurchaseValidationServer : IPurchaseValidationServer {

		private class Result : IPurchaseValidationResult {
			[JsonProperty( "valid" )]
			public bool valid;

			[JsonProperty( "purchase_token" )]
			public string purchaseToken { get; set; }

			public ReceiptStatus receiptStatus { get { return valid ? ReceiptStatus.Valid : ReceiptStatus.Invalid; } }
		}

		private readonly Uri _url;

		/// <summary>
		/// Asks the service to check against the store's sandbox, for test purchases.
		/// </summary>
		public bool debug;

		public PurchaseValidationServer( Uri url ) {
			_url = url;
		}

		public void ValidateTransaction( string productId, string receipt, Action<IPurchaseValidationResult> callback ) {
			var body = JsonConvert.SerializeObject( new { product_id = productId, receipt = receipt, sandbox = debug } );
			CoroutineUtil.StartCoroutine( SimpleRequest.Send( "POST", _url, body, null, ( status, response ) => {
				Result result = null;
				if( status >= 200 && status < 300 ) {
					try {
						result = JsonConvert.DeserializeObject<Result>( response );
					} catch( JsonException ) {
					}
				}
				callback.SafeInvoke( result ?? new Result() );
			} ) );
		}
	}
}
