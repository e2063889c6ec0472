using System;
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Common
{
	/// <summary>
	/// One tournament round, with its serial number, time window and competitors.
	/// </summary>
	public class Tournament
	{
		public Tournament()
		{
		}

		/// <summary>
		/// The tournament serial number.
		/// </summary>
		public int Number { get; set; }

		/// <summary>
		/// The time this tournament began.
		/// </summary>
		public DateTime Start { get; set; }

		/// <summary>
		/// The time this tournament finished.
		/// </summary>
		public DateTime Finish { get; set; }

		/// <summary>
		/// The other participants of this tournament.
		/// </summary>
		public IList<TournamentParticipant> Participants { get; set; }
	}

	/// <summary>
	/// One entry in a tournament's standings.
	/// </summary>
	public class TournamentParticipant
	{
		public TournamentParticipant()
		{
		}

		/// <summary>
		/// The type of participant.
		/// </summary>
		public TournamentParticipantType TournamentParticipantType { get; set; }

        /// <summary>
        /// The amount of battlepoints this participant has scored so far.
        /// </summary>
		public int BattlePoints { get; set; }

		/// <summary>
		/// The current placement of this tournament participant.
		/// </summary>
		public int Rank { get; set; }

		/// <summary>
		/// The current rating of this tournament participant.
		/// </summary>
		public int Rating { get; set; }

		/// <summary>
		/// The name of this tournament participant.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The experience points of this tournament participant.
		/// </summary>
		public int Experience { get; set; }

		/// <summary>
		/// Separate from Experience, in the same way as on the player record.
		/// </summary>
		public int ParagonExperience { get; set; }
		/// <summary>
		/// Facebook identifier of the participant; it may be null for participants without one.
		/// </summary>
		public string FacebookId { get; set; }
	}
}
