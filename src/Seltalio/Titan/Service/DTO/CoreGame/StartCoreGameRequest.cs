/*
 * Starts a game; AncientUnit is nullable, so no ancient unit is allowed.
 */
using Seltalio.Titan.Service.DTO.Common;

namespace Seltalio.Titan.Service.DTO.CoreGame
{
	public class StartCoreGameRequest
	{
		public StartCoreGameRequest()
		{
		}

		public int? AncientUnit { get; set; }
	}
}
