/*
 * Buys the bundle given by BundleId, paid in the given currency.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class BuyBundleRequest
	{
		public BuyBundleRequest()
		{
		}

		public int BundleId { get; set; }
		public CurrencyType Currency { get; set; }
	}
}
