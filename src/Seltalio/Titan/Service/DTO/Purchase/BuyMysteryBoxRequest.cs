/*
 * Buys the mystery box named by MysteryBoxId, paid in the given currency type.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class BuyMysteryBoxRequest
	{
		public BuyMysteryBoxRequest()
		{
		}

		public string MysteryBoxId { get; set; }
		public CurrencyType CurrencyType { get; set; }
	}
}
