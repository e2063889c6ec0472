/*
 * Claims the daily challenge reward, flagging whether a video was watched.
 */
namespace Seltalio.Titan.Service.DTO.Player
{
	public class ClaimDailyChallengeRewardRequest
	{
		public ClaimDailyChallengeRewardRequest()
		{
		}

		public bool VideoWatched { get; set; }
	}
}
