/*
 * Asks to use one consumable of the given ConsumableType.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.CoreGame
{
	public class UseConsumableRequest
	{
		public UseConsumableRequest()
		{
		}

		public ConsumableType ConsumableType { get; set; }
	}
}
