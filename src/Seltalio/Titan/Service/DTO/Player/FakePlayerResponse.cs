/*
 * Carries a name, country and rating for a fake player.
 */
namespace Seltalio.Titan.Service.DTO.Player
{
	public class FakePlayerResponse
	{
		public FakePlayerResponse()
		{
		}

		public string Name { get; set; }
		public string Country { get; set; }
		public int Rating { get; set; }
	}
}
