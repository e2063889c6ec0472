namespace Seltalio.Titan.Service.DTO.Login
{
	/// <summary>
	/// Signs the device in to the game's server (api/login).
	/// </summary>
	public class LoginRequest
	{
		public LoginRequest()
		{
		}

		/// <summary>
		/// The device the player plays on; the server finds its player by it.
		/// </summary>
		public string DeviceId { get; set; }
	}
}
