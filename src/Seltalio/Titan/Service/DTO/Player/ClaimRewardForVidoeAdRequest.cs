using System;

namespace Seltalio.Titan.Service.DTO.Player
{
	public class ClaimRewardForVidoeAdRequest
	{
		public ClaimRewardForVidoeAdRequest()
		{
		}

		/// <summary>
		/// Optional param to say that when claiming for a videad the player has
		/// last seen a tip for a specific titan.
		/// </summary>
		public String Tip { get; set; }
	}
}
