using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu: the player's name, level, currencies and selected titan, kept up to date by the
/// profile's events, and a button for each popup of the menu and for play. Pending rewards (from a
/// match or a purchase) are applied when the menu shows and after each purchase in its popups.
/// </summary>
public class FrontScreen : UIController.ScreenManager.UIScreen
{
    [SerializeField] private UILabel _nameLabel;
    [SerializeField] private UILabel _levelLabel;
    [SerializeField] private UILabel _goldLabel;
    [SerializeField] private UILabel _tokenLabel;
    [SerializeField] private UILabel _titanLabel;

    [SerializeField] private GameObject _playButton;
    [SerializeField] private UILabel _playLabel;
    [SerializeField] private GameObject _titansButton;
    [SerializeField] private UILabel _titansLabel;
    [SerializeField] private GameObject _skillTreeButton;
    [SerializeField] private GameObject _shopButton;
    [SerializeField] private GameObject _deckButton;
    [SerializeField] private GameObject _profileButton;
    [SerializeField] private GameObject _tournamentButton;
    [SerializeField] private GameObject _settingsButton;

    public override void Init()
    {
        UIController.OtherPopUpManager popups = UIController.instance.otherPopupManager;
        UIEventListener.Get(_playButton).onClick = go => Play();
        UIEventListener.Get(_shopButton).onClick = go => popups.CreatePopup<ShopPopup>().Show(CheckCelebrationFlow);
        UIEventListener.Get(_deckButton).onClick = go =>
        {
            // The deck lists fill on the profile's titan and ancient events.
            popups.CreatePopup<UnitOrSpellSelectPopup>().Show(null, CheckCelebrationFlow);
            GameManager.instance.PlayerProfile.FireOnTitanSelectionChanged();
            GameManager.instance.PlayerProfile.FireOnAncientPropertiesChanged();
        };
        UIEventListener.Get(_profileButton).onClick = go =>
        {
            popups.CreatePopup<ProfilePopup>().Show(CheckCelebrationFlow);
            GameManager.instance.PlayerProfile.FireOnLevelChanged();
        };
        UIEventListener.Get(_tournamentButton).onClick = go =>
        {
            popups.CreatePopup<TournamentPopup>().Show();
            GameManager.instance.PlayerProfile.UpdateTournament((result, player) => CheckCelebrationFlow());
        };
        UIEventListener.Get(_settingsButton).onClick = go => popups.CreatePopup<SettingsPopup>().Show();
        UIEventListener.Get(_skillTreeButton).onClick = go => popups.CreatePopup<SkillTreePopup>().Show();
        UIEventListener.Get(_titansButton).onClick = go => OpenTitans();
        _titansLabel.text = Strings.Get(StringID.FRONT_SCREEN_TITAN_SELECT_BUTTON);
        _playLabel.text = Strings.Get(StringID.FRONT_SCREEN_PLAY_BUTTON);

        LocalPlayerManager profile = GameManager.instance.PlayerProfile;
        profile.OnCurrencyChanged += Refresh;
        profile.OnLevelChanged += Refresh;
        profile.OnNameChanged += Refresh;
        profile.OnTitanSelectionChanged += Refresh;
    }

    private void OnDestroy()
    {
        if (GameManager.instance == null)
        {
            return;
        }
        LocalPlayerManager profile = GameManager.instance.PlayerProfile;
        profile.OnCurrencyChanged -= Refresh;
        profile.OnLevelChanged -= Refresh;
        profile.OnNameChanged -= Refresh;
        profile.OnTitanSelectionChanged -= Refresh;
    }

    public override void Show(Action callback)
    {
        base.Show(() =>
        {
            CheckCelebrationFlow();
            callback.SafeInvoke();
        });
    }

    /// <summary>
    /// Once the server's clock has passed the end of the profile's tournament, the tournament is
    /// fetched again: the server grants the ended one's rewards and starts the next. Pending rewards
    /// are applied; a tournament reward among them ends a tournament (its popup, then the next
    /// one's start). Then, one at a time, the popups the tutorial state asks for.
    /// </summary>
    private void CheckCelebrationFlow()
    {
        LocalPlayerManager profile = GameManager.instance.PlayerProfile;
        TutorialManager tutorial = GameManager.instance.TutorialManager;
        UIController.OtherPopUpManager popups = UIController.instance.otherPopupManager;
        IServerAdapter server = GameManager.instance.Server;
        if (profile.Model.TutorialCompleted && server.ServerTime >= profile.Model.Tournament.EndDate)
        {
            profile.UpdateTournament((result, player) =>
            {
                if (result == DownloadResult.Success && server.ServerTime < player.Tournament.EndDate)
                {
                    CheckCelebrationFlow();
                }
            });
            return;
        }
        RewardItem ended = profile.Model.Rewards[Rewards.RewardsListType.TournamentRewards].RewardList.Find(x => x is TournamentRewardItem);
        // What the shop's boxes held is celebrated once applied.
        List<RewardItem> opened = new List<RewardItem>(profile.Model.Rewards[Rewards.RewardsListType.Store].RewardList);
        profile.AddAndClearReward();
        Refresh();
        if (opened.Count > 0)
        {
            UIModulesShared.MysteryBoxCelebration celebration = UIController.instance.globalModuleManager.CreateGlobalModule<UIModulesShared.MysteryBoxCelebration>(gameObject);
            celebration.Show(() => Destroy(celebration.gameObject), opened, false);
        }
        // Reaching the menu after the tutorial is the celebration of the tournament's unlock.
        if (profile.Model.TutorialCompleted)
        {
            tutorial.MarkTutorialElementAsSeen("TournamentUnlockedCelebration");
        }
        if (ended != null)
        {
            popups.CreatePopup<TournamentEndPopup>().Show(Strings.Get(StringID.TOURNAMENT_END_POPUP_TITLE), string.Format(Strings.Get(StringID.TOURNAMENT_END_POPUP_BODY1), ended.Amount + 1),
                Strings.Get(StringID.TOURNAMENT_END_POPUP_CLOSE_TEXT), (TournamentRewardItem)ended, hide =>
                {
                    hide();
                    popups.CreatePopup<TournamentStartPopup>().Show(Strings.Get(StringID.TOURNAMENT_START_POPUP_TITLE), Strings.Get(StringID.TOURNAMENT_START_POPUP_BODY1),
                        Strings.Get(StringID.TOURNAMENT_START_POPUP_CLOSE_TEXT), Then(CheckCelebrationFlow));
                });
        }
        else if (tutorial.ShouldDisplayChangeLog())
        {
            popups.CreatePopup<WelcomePopup>().Show(Then(CheckCelebrationFlow));
        }
        else if (tutorial.ShouldShowGetFirstHealthUpgrade())
        {
            popups.CreatePopup<UpgradesClaimPopup>().Show(Strings.Get(StringID.TUTORIAL_UPGRADE_POPUP_TITLE), Strings.Get(StringID.TUTORIAL_UPGRADE_POPUP_MESSAGE),
                Strings.Get(StringID.TUTORIAL_UPGRADE_POPUP_OK_BUTTON), hide => profile.ClaimOneTime(LocalPlayer.OneTimeClaim.FirstHealthUpgrade, (result, player) => Then(CheckCelebrationFlow)(hide)));
        }
        else if (ChargesDue("ManaChargesUnlocked"))
        {
            // The charge flies to the shop, whose bundles list the charges held.
            tutorial.MarkTutorialElementAsSeen("ManaChargesUnlocked");
            popups.CreatePopup<TutorialManaChargesPopup>().Show(Strings.Get(StringID.MANA_TUTORIAL_TITLE), Strings.Get(StringID.MANA_TUTORIAL_BODY1),
                Strings.Get(StringID.MANA_CLOSE_TEXT), _shopButton, Then(CheckCelebrationFlow));
        }
        else if (ChargesDue("TitanPowerChargesUnlocked"))
        {
            tutorial.MarkTutorialElementAsSeen("TitanPowerChargesUnlocked");
            popups.CreatePopup<TutorialPowerChargesPopup>().Show(Strings.Get(StringID.TITAN_POWER_TUTORIAL_TITLE), Strings.Get(StringID.TITAN_POWER_TUTORIAL_BODY1),
                Strings.Get(StringID.TITAN_POWER_CLOSE_TEXT), _shopButton, Then(CheckCelebrationFlow));
        }
        else if (tutorial.ShouldShowTitanUnlockPopup())
        {
            // Its button opens the titans as the titans button does.
            tutorial.MarkTutorialElementAsSeen("TitanPopupUnlocked");
            popups.CreatePopup<TutorialTitanUnlockPopup>().Show(Strings.Get(StringID.TUTORIAL_TITAN_UNLOCK_POPUP_TITLE), Strings.Get(StringID.TUTORIAL_TITAN_UNLOCK_POPUP_BODY),
                Strings.Get(StringID.TUTORIAL_TITAN_UNLOCK_POPUP_BUTTON), Strings.Get(StringID.POPUP_OK), Then(CheckCelebrationFlow), hide =>
                {
                    hide();
                    OpenTitans();
                });
        }
        else if (profile.Model.TutorialCompleted && !profile.Model.TipsSeen.Contains("NotificationsPopup"))
        {
            // The player is asked once whether to allow notifications.
            tutorial.MarkTutorialElementAsSeen("NotificationsPopup");
            popups.CreatePopup<NotificationsPopup>().Show(Strings.Get(StringID.NOTIFICATION_POPUP_TITLE), Strings.Get(StringID.NOTIFICATION_POPUP_MESSAGE),
                Strings.Get(StringID.NOTIFICATION_POPUP_YES_BUTTON), Strings.Get(StringID.NOTIFICATION_POPUP_NO_BUTTON), hide =>
                {
                    GameManager.instance.NotificationsManager.NotificationsEnabled = true;
                    hide();
                });
        }
    }

    /// <summary>
    /// A charges tip of the tutorial's matches is due while the tutorial reaches it. The menu first
    /// shows after the tutorial, so there it stays due until seen (the shop lists the charges once
    /// it is seen).
    /// </summary>
    private static bool ChargesDue(string tip)
    {
        LocalPlayer player = GameManager.instance.PlayerProfile.Model;
        return GameManager.instance.TutorialManager.ShouldShowTutorialElement(tip) || (player.TutorialCompleted && !player.TipsSeen.Contains(tip));
    }

    /// <summary>
    /// The titan selector; back from it, the menu's popups are checked again.
    /// </summary>
    private void OpenTitans()
    {
        UIController.instance.otherPopupManager.FadeUI(0.5f, fadeout =>
            UIController.instance.screenManager.PushScreen<UITitanSelectorController>(selector =>
            {
                selector.OnCelebrationFlowCheck = CheckCelebrationFlow;
                fadeout();
            }));
    }

    /// <summary>
    /// A popup's hide action that hides it, then goes on with next.
    /// </summary>
    private static Action<Action> Then(Action next)
    {
        return hide =>
        {
            hide();
            next();
        };
    }

    private void Refresh<T>(T changed)
    {
        Refresh();
    }

    private void Refresh()
    {
        LocalPlayer player = GameManager.instance.PlayerProfile.Model;
        _nameLabel.text = player.Name;
        // Levels count from 0 in the data and from 1 on screen.
        _levelLabel.text = (GameManager.instance.GameData.GetCurrentLevel(player.levels).level + 1).ToString();
        _goldLabel.text = Amount(player.currency, GameCurrencyConstants.Gold);
        _tokenLabel.text = Amount(player.currency, GameCurrencyConstants.Token);
        _titanLabel.text = player.SelectedTitan.Titan.titanData.localizedName;
    }

    private static string Amount(IDictionary<GameCurrencyConstants, int> currency, GameCurrencyConstants type)
    {
        int amount;
        currency.TryGetValue(type, out amount);
        return amount.ToString();
    }

    /// <summary>
    /// Once the ancients are unlocked the player picks one before the match, else the match starts.
    /// </summary>
    private void Play()
    {
        UIController ui = UIController.instance;
        ui.otherPopupManager.FadeUI(0.5f, fadeout =>
        {
            if (GameManager.instance.TutorialManager.FrontScreen_AncinetUnitsAvailable())
            {
                ui.screenManager.PushScreen<AncientUnitsScreen>(ancients => fadeout());
            }
            else
            {
                ui.screenManager.PushScreen<LobbyScreen>(lobby =>
                {
                    fadeout();
                    lobby.StartGame(new AncientUnitSelection());
                });
            }
        });
    }
}
