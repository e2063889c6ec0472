/*
 * Returns a leaderboard as a collection of entries plus a separate Player entry. Each entry
 * carries name, country, rating points, experience, paragon experience and rank.
 */
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Player
{
	public class LeaderboardResponse
	{
		public LeaderboardResponse()
		{
		}

		public LeaderboardPlayerResponse Player { get; set; }
		public ICollection<LeaderboardPlayerResponse> Leaderboard { get; set; }
	}

	public class LeaderboardPlayerResponse
	{
		public LeaderboardPlayerResponse()
		{
		}

		public string Name { get; set; }
		public int RatingPoints { get; set; }
		public int Experience { get; set; }
		public int ParagonExperience { get; set; }
		public string Country { get; set; }
		public int Rank { get; set; }
	}
}
