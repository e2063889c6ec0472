/*
 * Selects skin Skin for the titan given by TitanType, carrying a currency field alongside.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Titan
{
    public class SelectTitanSkinRequest
    {
        public SelectTitanSkinRequest()
        {
        }

        public int TitanType { get; set; }
        public int Skin { get; set; }
        public CurrencyType Currency { get; set; }
    }
}
