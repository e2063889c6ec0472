/*
 * Reports a finished game identified by GameId, with one CoreGamePlayerReport for the player and
 * one for the opponent. Each report gives rating, whether it is an A.I., final game state, mana
 * and power charges used, orbs played and starting versus remaining health points.
 */
using System;

namespace Seltalio.Titan.Service.DTO.CoreGame
{
	public class FinishCoreGameRequest
	{
		public FinishCoreGameRequest()
		{
		}

		public Guid GameId { get; set; }
		public CoreGamePlayerReport PlayersReport { get; set; }
		public CoreGamePlayerReport OpponentsReport { get; set; }
	}

	public class CoreGamePlayerReport
	{
		public CoreGamePlayerReport()
		{
		}

		public bool ArtificialIntelligence { get; set; }
		public int Rating { get; set; }

		public GameStateType GameState { get; set; }

		public int ManaChargesUsed { get; set; }

		public int PowerChargesUsed { get; set; }

		public int OrbsPlayed { get; set; }

		public int RemainingHealthPoints { get; set; }
		public int StartingHealthPoints { get; set; }
	}
}
