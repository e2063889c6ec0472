using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The ready reward of the daily challenge: its items listed, "claim" (the popup's own button) and
/// "double up" with a video (the yes button). Each action gets the popup's Hide.
/// </summary>
public class DailyChallengePopup : ConfirmationPopup
{
    public void Show(DailyChallenge dailyChallenge, Action<Action> claim, Action<Action> claimDouble)
    {
        Show(Strings.Get(StringID.DAILY_CHALLENGE_TITLE),
            string.Join(", ", dailyChallenge.rewards.Select(reward => string.Format(reward.RewardTitle, reward.GetAmountAsString()))),
            Strings.Get(StringID.DAILY_CHALLENGE_DOUBLE_UP), Strings.Get(StringID.DAILY_CHALLENGE_CLAIM), claimDouble, claim);
    }
}
