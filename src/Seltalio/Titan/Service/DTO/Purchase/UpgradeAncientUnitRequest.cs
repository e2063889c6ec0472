/*
 * Upgrades the ancient unit identified by AncientUnitId by one request.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.Purchase
{
	public class UpgradeAncientUnitRequest
	{
		public UpgradeAncientUnitRequest()
		{
		}

		public int AncientUnitId { get; set; }
	}
}
