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
            GameManager.instance.PlayerProfile.UpdateTournament(null);
        };
        UIEventListener.Get(_settingsButton).onClick = go => popups.CreatePopup<SettingsPopup>().Show();
        UIEventListener.Get(_skillTreeButton).onClick = go => popups.CreatePopup<SkillTreePopup>().Show();
        UIEventListener.Get(_titansButton).onClick = go => popups.FadeUI(0.5f, fadeout =>
            UIController.instance.screenManager.PushScreen<UITitanSelectorController>(selector =>
            {
                selector.OnCelebrationFlowCheck = CheckCelebrationFlow;
                fadeout();
            }));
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

    private void CheckCelebrationFlow()
    {
        // What the shop's boxes held is celebrated once applied.
        List<RewardItem> opened = new List<RewardItem>(GameManager.instance.PlayerProfile.Model.Rewards[Rewards.RewardsListType.Store].RewardList);
        GameManager.instance.PlayerProfile.AddAndClearReward();
        Refresh();
        if (opened.Count > 0)
        {
            UIModulesShared.MysteryBoxCelebration celebration = UIController.instance.globalModuleManager.CreateGlobalModule<UIModulesShared.MysteryBoxCelebration>(gameObject);
            celebration.Show(() => Destroy(celebration.gameObject), opened, false);
        }
        // Reaching the menu after the tutorial is the celebration of the tournament's unlock.
        if (GameManager.instance.PlayerProfile.Model.TutorialCompleted)
        {
            GameManager.instance.TutorialManager.MarkTutorialElementAsSeen("TournamentUnlockedCelebration");
        }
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
