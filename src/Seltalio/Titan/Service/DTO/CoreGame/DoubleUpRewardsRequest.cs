/*
 * Asks to double the rewards of the game given by GameId.
 */
using System;

namespace Seltalio.Titan.Service.DTO.CoreGame
{
    public class DoubleUpRewardsRequest
    {
		public DoubleUpRewardsRequest()
		{
		}

		public Guid GameId { get; set; }
    }
}
