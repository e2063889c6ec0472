namespace Seltalio.Titan.Service.DTO.Admin
{
	/// <summary>
	/// A cheat: experience added to the player.
	/// </summary>
	public class AddExperienceRequest
	{
		public AddExperienceRequest()
		{
		}

		public int Amount { get; set; }
	}
}
