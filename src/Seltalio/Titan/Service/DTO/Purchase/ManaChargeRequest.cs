/*
 * Buys the given amount of mana charges, paid in the given currency.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class ManaChargeRequest
	{
		public ManaChargeRequest()
		{
		}

		public int Amount { get; set; }
		public CurrencyType Currency { get; set; }
	}
}
