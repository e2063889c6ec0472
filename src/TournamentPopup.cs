/*
 * Builds a three-tab popup for the weekly tournament, the player's country leaderboard and the
 * world leaderboard, plus a rewards panel. Awake runs once. It sets localized tab labels and
 * configures both leaderboard containers, each with a getter for the cached board, a download
 * action and a title. It then builds the tab group and hooks click sounds and the rewards button.
 * Each Show resets the view to the weekly tab with rewards hidden, then calls the caller's
 * callback.
 */
using System;
using UnityEngine;
using Seltalio.Common.UI;
using JetBrains.Annotations;
using StringID = UnityEngine.StringID;

public class TournamentPopup : FrontScreenPopup
{
    [SerializeField] private AbstractUIButtonStateHandler _tournamentBtnStateHandler;
    [SerializeField] private TournamentContainer          _tournamentContainer;
    [SerializeField] private TournamentRewards            _tournamentRewards;

    [SerializeField] private AbstractUIButtonStateHandler _countryBtnStateHandler;
    [SerializeField] private LeaderBoardContainer         _countryContainer;

    [SerializeField] private AbstractUIButtonStateHandler _globalBtnStateHandler;
    [SerializeField] private LeaderBoardContainer         _globalContainer;

    private UITabGroup _tabGroup;


    /// <summary>
    /// GameManager.instance and the player profile model must already exist when Awake runs,
    /// because the local leaderboard's own entry is read here.
    /// </summary>
    [UsedImplicitly] private void Awake()
    {
        _tournamentBtnStateHandler.Label.text = Strings.Get(StringID.LEADERBOARD_TAB_BUTTON_WEEKLY);
        _countryBtnStateHandler.Label.text    = Strings.Get(StringID.LEADERBOARD_TAB_BUTTON_COUNTRY);
        _globalBtnStateHandler.Label.text     = Strings.Get(StringID.LEADERBOARD_TAB_BUTTON_WORLD);

        // The country comes from the player's own entry in the local leaderboard.
        Country country = CountryData.GetCountryForID(GameManager.instance.PlayerProfile.Model.LocalLeaderBoard.you.Country);
        // The second argument downloads a fresh local board and hands the download result and the
        // returned player's LocalLeaderBoard to the container's callback. When the country lookup
        // returns null, the title falls back to a generic localized description.
        _countryContainer.SetUp(() => GameManager.instance.PlayerProfile.Model.LocalLeaderBoard, result =>
                               {
                                   GameManager.instance.PlayerProfile.GetLocalLeaderBoard((downloadResult, player) =>
                                                                                          {
                                                                                              result.SafeInvoke(downloadResult, player.LocalLeaderBoard);
                                                                                          });
                               },
                               country != null ? country.name : Strings.Get(StringID.LEADERBOARD_TOP_CELL_COUNTRY_DESCRIPTION));

        // This mirrors the country setup but reads and downloads the global board, with a fixed
        // localized world title.
        _globalContainer.SetUp(() => GameManager.instance.PlayerProfile.Model.GlobalLeaderBoard, result =>
                                                                                                  {
                                                                                                      GameManager.instance.PlayerProfile.GetGlobalLeaderBoard((downloadResult, player) =>
                                                                                                                                                              {
                                                                                                                                                                  result.SafeInvoke(downloadResult, player.GlobalLeaderBoard);
                                                                                                                                                              });
                                                                                                  },
                               Strings.Get(StringID.LEADERBOARD_TOP_CELL_WORLD_DESCRIPTION));

        // The tournament tab toggles its container's GameObject directly, while the two
        // leaderboard tabs call the containers' own SetActive.
        _tabGroup = new UITabGroup(
            new UITabGroup.TabViewData(_tournamentBtnStateHandler.Button, _tournamentContainer.gameObject.SetActive),
            new UITabGroup.TabViewData(_countryBtnStateHandler.Button,    _countryContainer.SetActive),
            new UITabGroup.TabViewData(_globalBtnStateHandler.Button,     _globalContainer.SetActive));

        // Tab presses only play a sound here; switching the visible content is left to the tab
        // group.
        _tabGroup.OnButtonPressed += TabButtonClicked;
        _tournamentContainer.OnRewardButtonPressed += RewardsButtonClicked;
    }

    public override void Show(Action callback)
    {
        // The reset runs inside the callback given to base.Show. Every open therefore starts on
        // the weekly tab with the rewards panel closed, even if the popup last closed on another
        // tab or with rewards open.
        base.Show(() =>
                  {
                      _tabGroup.SelectedButton = _tournamentBtnStateHandler.Button;
                      _tournamentRewards.gameObject.SetActive(false);

                      callback.SafeInvoke();
                  });
    }

    private void TabButtonClicked(UIButton sender)
    {
        TitanAudioManager.GetMainMenuAudio().uiButtonTab.Play();
    }

    /// <summary>
    /// The rewards panel opens over the tournament tab, and its own OK button closes it.
    /// </summary>
    private void RewardsButtonClicked()
    {
        TitanAudioManager.GetMainMenuAudio().uiButtonSub.Play();

        _tournamentRewards.Show();
    }
}
