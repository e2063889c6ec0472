/*
 * Daily challenge reward states are numbered from 1, so 0 matches no member.
 */
namespace Seltalio.Titan.Service.DTO.Common
{    
    public enum DailyChallengeRewardStateType
    {
        Unavailable = 1,
        Available = 2,
        Claimed = 3
    }
}
