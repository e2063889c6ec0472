using System;
using UnityEngine;

/// <summary>
/// The trophy of a tournament rank, one model a tier: showing a tournament reward (whose Amount is
/// the tier) shows that tier's trophy only; a tier beyond the models shows none.
/// </summary>
public class TournamentMysteryBoxItem : MysteryBoxItem
{
    [SerializeField] private GameObject[] _trophies;

    protected override void OnShow(Wrapper item, Action callback)
    {
        for (int i = 0; i < _trophies.Length; i++)
        {
            _trophies[i].SetActive(i == item.rewardItem.Amount);
        }
        callback.SafeInvoke();
    }
}
