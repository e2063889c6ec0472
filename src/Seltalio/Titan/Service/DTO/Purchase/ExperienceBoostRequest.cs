/*
 * Buys an experience boost of the given amount, paid in the given currency.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class ExperienceBoostRequest
	{
		public ExperienceBoostRequest()
		{
		}

		public int Amount { get; set; }
		public CurrencyType Currency { get; set; }
	}
}
