namespace Seltalio.Titan.Service.DTO.Admin
{
	/// <summary>
	/// A cheat: gold added to the player's wallet (a negative amount takes it away).
	/// </summary>
	public class AddGoldRequest
	{
		public AddGoldRequest()
		{
		}

		public int Amount { get; set; }
	}
}
