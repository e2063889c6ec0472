/*
 * Sends the list of Facebook ids to store as the player's friends.
 */
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Player
{
	public class UpdateFacebookFriendsRequest
	{
		public UpdateFacebookFriendsRequest()
		{
		}

		public IList<string> FacebookIds { get; set; }
	}
}
