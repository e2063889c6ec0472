using System;
using UnityEngine;

/// <summary>
/// The prize of a tournament rank: a TournamentRewardItem's Amount is the rank tier, shown as that
/// rank's trophy.
/// </summary>
public class TournamentMysteryBoxItem : MysteryBoxItem
{
    [SerializeField]
    private UISprite trophy;

    protected override void OnShow(Wrapper item, Action callback)
    {
        var ranks = GameManager.instance.GameData.TournamentRanks;
        if (item.rewardItem is TournamentRewardItem && ranks.Count > 0)
        {
            trophy.spriteName = ranks[Mathf.Clamp(item.rewardItem.Amount, 0, ranks.Count - 1)].IconName;
        }
        callback.SafeInvoke();
    }
}
