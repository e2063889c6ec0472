/*
 * Price of one ancient unit upgrade, in ancient tokens plus additional gold.
 */
namespace Seltalio.Titan.Service.DTO.Admin
{
    public class AncientUnitUpgradeCost
    {
        public AncientUnitUpgradeCost()
        {
        }

        public int AncientTokenPrice { get; set; }

        public int AditionalGoldPrice { get; set; }
    }
}
