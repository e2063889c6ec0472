namespace Seltalio.Titan.Service.DTO.Admin
{
	/// <summary>
	/// A cheat: tokens (the skin currency) added to the player's wallet.
	/// </summary>
	public class AddSkinTokenRequest
	{
		public AddSkinTokenRequest()
		{
		}

		public int Amount { get; set; }
	}
}
