/*
 * Buys the titan given by TitanType, paid in the given currency.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
    public class TitanRequest
    {
        public TitanRequest()
        {
        }

        public int TitanType { get; set; }
        public CurrencyType Currency { get; set; }
    }
}
