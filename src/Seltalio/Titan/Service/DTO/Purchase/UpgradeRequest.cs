/*
 * Buys the given upgrade type, paid in the given currency.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class UpgradeRequest
	{
		public UpgradeRequest()
		{
		}

		public UpgradeType Upgrade { get; set; }
		public CurrencyType Currency { get; set; }
	}
}
