/*
 * Describes due rewards grouped by source, with one list per source such as level up, core game,
 * daily challenge, tournament, video ad and store. Each list holds containers, and each container
 * may name a mystery box and holds the individual rewards.
 */
using System;
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Common
{
	public class Rewards
	{
		public Rewards()
		{
		}

		public IList<RewardContainer> LevelUp { get; set; }
		public IList<RewardContainer> CoreGame { get; set; }
		public IList<RewardContainer> DailyChallenge { get; set; }
		public IList<RewardContainer> OneTimeClaimable { get; set; }
		public IList<RewardContainer> Tournament { get; set; }
		public IList<RewardContainer> VideoAd { get; set; }
		public IList<RewardContainer> Store { get; set; }
	}

	public class RewardContainer
	{
		public RewardContainer()
		{
		}

		public string MysteryBoxId { get; set; }
		public IList<Reward> Rewards { get; set; }
	}
	
	public class Reward
	{
		public Reward()
		{
		}

		/// <summary>
		/// Each reward gives its type, an amount and a bonus amount.
		/// </summary>
		public RewardType RewardType { get; set; }
		public int RewardAmount { get; set; }
		public int BonusRewardAmount { get; set; }
		/// <summary>
		/// Nullable, so a reward can carry no ancient unit id.
		/// </summary>
		public int? AncientUnitId { get; set; }
		public String MysteryBoxId { get; set; }
	}
}
