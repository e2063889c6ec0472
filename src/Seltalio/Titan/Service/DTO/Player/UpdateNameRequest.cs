/*
 * Asks to change the player's name to the given string.
 */
namespace Seltalio.Titan.Service.DTO.Player
{
	public class UpdateNameRequest
	{
		public UpdateNameRequest()
		{
		}

		public string Name { get; set; }
	}
}
