using System;
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Common
{
	/// <summary>
	/// Full player state as returned by the backend; every collection property may be null when
	/// absent from the payload.
	/// </summary>
	public class PlayerResponse
	{
		public PlayerResponse ()
		{
		}

		/// <summary>
		/// The experience points of the player.
		/// </summary>
		public int Experience { get; set; }

		/// <summary>
		/// Kept apart from Experience; the two values are separate and neither is derived from the
		/// other here.
		/// </summary>
		public int ParagonExperience { get; set; }
		
		/// <summary>
		/// The current amount of each kind of currency the player has in his
		/// wallet.
		/// </summary>
		public IDictionary<CurrencyType, int> Wallet { get; set; }

		/// <summary>
		/// The amount of mana charges the player has.
		/// </summary>
		public int ManaCharges { get; set; }

		/// <summary>
		/// The amount of power charges the player has.
		/// </summary>
		public int PowerCharges { get; set; }
		
		/// <summary>
		/// Hint for friends that this player wants to play a round at the
		/// given moment in time.
		/// 
		/// null = The player is not in a round at the moment.
		/// </summary>
		public DateTime? CurrentlyPlaying { get; set; }

		/// <summary>
		/// The ancient unit the player has chosen for the next round.
		/// </summary>
		public int? AncientUnitSelected { get; set; }
		
		/// <summary>
		/// The titan the player has selected for the next round.
		/// </summary>
		public int TitanSelected { get; set; }
		
		/// <summary>
		/// The states of all the different kind of titans this player has, identified by the type of titan.
		/// </summary>
		public Dictionary<int, Titan> Titans { get; set; }

		/// <summary>
		/// Tier, reward state and end time of the current daily challenge, which together describe
		/// its progress.
		/// </summary>
		public int DailyChallengeTier { get; set; }
		public DailyChallengeRewardStateType DailyChallengeReward { get; set; }
		public DateTime DailyChallengeEnd { get; set; }

		/// <summary>
		/// The due rewards.
		/// </summary>
		public Rewards Rewards { get; set; }

		/// <summary>
		/// The active tournament this player will be participating in.
		/// </summary>
		public Tournament Tournament { get; set; }

		/// <summary>
		/// Count of games the player has finished so far.
		/// </summary>
		public int NumberOfGamesPlayed { get; set; }

		/// <summary>
		/// Current rating of player.
		/// </summary>
		public int Rating { get; set; }

		/// <summary>
		/// Amount of skills unlocked.
		/// </summary>
		public int SkillsUnlocked { get; set; }

		/// <summary>
		/// One-time claimables that this player has claimed
		/// </summary>
		public IList<string> OneTimeClaimables { get; set; }

        /// <summary>
        /// How many games with the experience booster active remains
        /// </summary>
		public int GamesWithExperienceBooster { get; set; }

        /// <summary>
        /// How many games with the battlepoint booster active remains
        /// </summary>
		public int GamesWithBattlePointBooster { get; set; }

		/// <summary>
		/// list of tips already seen for the specific titan
		/// </summary>
		public IList<string> TipsSeen { get; set; }

		/// <summary>
		/// The amount of battlepoints the player has in total.
		/// </summary>
		public int BattlePoints { get; set; }

		/// <summary>
		/// The player's name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The player's country.
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// Current and maximum level for each upgrade type; a current level equal to the maximum
		/// means that upgrade cannot go higher.
		/// </summary>
		public IDictionary<UpgradeType, int> CurrentUpgradeLevels { get; set; }
		public IDictionary<UpgradeType, int> MaximumUpgradeLevels { get; set; }

		/// <summary>
		/// The A.I. level of the player.
		/// </summary>
		public float ArtificialIntelligenceLevel { get; set; }

		/// <summary>
		/// Last time the player saw a video ad.
		/// </summary>
		public DateTime LastVideoAdSeen { get; set; }

		/// <summary>
		/// If the player is not allowed to stat a new game until a certain time.
		/// </summary>
		public DateTime? BlockedFromStartingNewGameUntil { get; set; }

		/// <summary>
		/// If the player won his last game.
		/// </summary>
		public bool WonLastGame { get; set; }

		/// <summary>
		/// Last tutorial step completed.
		/// </summary>
		public int TutorialStep { get; set; }

		/// <summary>
		/// If the player has made an IAP.
		/// </summary>
		public bool MadeAnyInAppPurchase { get; set; }

		/// <summary>
		/// How many wins in a row the player currently has in matchmaking.
		/// </summary>
		public int CurrentWinStreak { get; set; }
		
		/// <summary>
		/// The backend's identifier for this player, kept as a string.
		/// </summary>
		public string PlayerId { get; set; }
		
		public int ZoneId { get; set; }
		
		/// <summary>
		/// The units and tokens the player has acquired.
		/// </summary>
		public IDictionary<int, AncientUnitData> AncientUnits { get; set; }
	}
	
	/// <summary>
	/// Per-unit holdings: tokens gathered toward the unit and the upgrade level it has reached.
	/// </summary>
	public class AncientUnitData
	{
		public AncientUnitData()
		{
		}

		public int AncientTokens { get; set; }
		public int UpgradeLevel { get; set; }
	}
}
