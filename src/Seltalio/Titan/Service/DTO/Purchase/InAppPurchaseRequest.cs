/*
 * Sends an in-app purchase as a purchase token and an item manager token.
 */
namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class InAppPurchaseRequest
	{
		public InAppPurchaseRequest()
		{
		}

		public string PurchaseToken { get; set; }
		public string ItemManagerToken { get; set; }
	}
}
