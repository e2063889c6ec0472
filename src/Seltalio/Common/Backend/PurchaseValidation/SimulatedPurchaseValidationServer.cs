using System;
using System.Security.Cryptography;
using System.Text;

using InAppPurchase;

namespace Seltalio.Common.Backend.PurchaseValidation {

	/// <summary>
	/// Validates on the device, for the editor and offline play: a purchase with a receipt is valid,
	/// and its purchase token is derived from the product and the receipt, so the same purchase
	/// always gets the same token. Answers at once.
	/// </summary>
	public class SimulatedPurchaseValidationServer : IPurchaseValidationServer {

		private class Result : IPurchaseValidationResult {
			public ReceiptStatus receiptStatus { get; set; }
			public string purchaseToken { get; set; }
		}

		public void ValidateTransaction( string productId, string receipt, Action<IPurchaseValidationResult> callback ) {
			var result = new Result { receiptStatus = ReceiptStatus.Invalid };
			if( !string.IsNullOrEmpty( receipt ) ) {
				var hash = SHA256.HashData( Encoding.UTF8.GetBytes( productId + "\n" + receipt ) );
				result.receiptStatus = ReceiptStatus.Valid;
				result.purchaseToken = "simulated-" + Convert.ToHexString( hash, 0, 16 ).ToLowerInvariant();
			}
			callback.SafeInvoke( result );
		}
	}
}
