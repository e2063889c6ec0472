/*
 * Buys skin Skin for the titan given by TitanType, paid in Currency.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class TitanSkinRequest
	{
		public TitanSkinRequest()
		{
		}

		public int TitanType { get; set; }
		public int Skin { get; set; }
		public CurrencyType Currency { get; set; }
	}
}
