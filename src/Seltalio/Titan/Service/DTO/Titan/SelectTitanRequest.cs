/*
 * Selects the titan given by TitanType, with a currency for any payment.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Titan
{
	public class SelectTitanRequest
	{
		public SelectTitanRequest()
		{
		}

		public int TitanType { get; set; }
		public CurrencyType Currency { get; set; }
	}
}
