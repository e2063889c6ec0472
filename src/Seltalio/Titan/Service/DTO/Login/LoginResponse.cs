namespace Seltalio.Titan.Service.DTO.Login
{
	/// <summary>
	/// The session of a signed-in device.
	/// </summary>
	public class LoginResponse
	{
		public LoginResponse()
		{
		}

		/// <summary>
		/// Sent back as "Bearer Token" in the Authorization header of each authed request.
		/// </summary>
		public string Token { get; set; }
	}
}
