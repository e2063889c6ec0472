using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The result of a tutorial match (and of any match until the tournament celebration is seen):
/// the victory or defeat banner with the player's titan, a tap, the cards the next tutorial match
/// brings (the tutorial rewards) one by one, then the way back to the menu, where the story screen
/// takes the player on.
/// </summary>
public class GameOverScreen_Tutorial : UIController.ScreenManager.UIScreen
{
    [SerializeField]
    private GameObject _bannerParent;

    [SerializeField]
    private GameObject _closeScreenButton;

    [SerializeField]
    private UILabel _lblTapToContinue;

    private GameOverBanner _banner;

    private Action _clickAction;

    public override void Init()
    {
        UIEventListener.Get(_closeScreenButton).onClick += go => _clickAction.SafeInvoke();
    }

    public void SetUp(GameOverData gameOverData)
    {
        TitanAudioManager.GetCoreGameAudio().battleMusic.Stop();
        TitanAudioManager.GetCoreGameAudio().ambience.Stop();

        bool won = gameOverData.GameState == PlayerResult.GameStateType.Win;
        (won ? TitanAudioManager.GetMainMenuAudio().OnGameOverVictory : TitanAudioManager.GetMainMenuAudio().OnGameOverDefeat).Play();

        _lblTapToContinue.text = string.Empty;
        _banner = UIController.instance.globalModuleManager.CreateGlobalModule<GameOverBanner>(_bannerParent, won ? "VictoryBanner" : "DefeatBanner");
        _banner.CreateTitanIcon(GameManager.instance.PlayerProfile.Model.SelectedTitan, () =>
        {
            InGameEvents.TriggerOnGameOverScreenShown();
            _lblTapToContinue.text = Strings.Get(StringID.GAMEOVER_TAP_TO_CONTINUE);

            // One tap: the handler clears itself before the rewards show.
            _clickAction = () =>
            {
                _clickAction = null;
                ShowTutorialRewards(gameOverData.Rewards[Rewards.RewardsListType.TutorialRewards].RewardList);
            };
        });
    }

    private void ShowTutorialRewards(List<RewardItem> rewards)
    {
        if (rewards.Count == 0)
        {
            Continue();
            return;
        }

        var celebration = UIController.instance.globalModuleManager.CreateGlobalModule<UIModulesShared.MysteryBoxCelebration>(gameObject);
        celebration.Show(() =>
        {
            celebration.Hide();
            Continue();
        }, new List<RewardItem>(rewards), false);
    }

    /// <summary>
    /// The shown rewards are the profile's from now on (so the next result shows only its own).
    /// Then, as the game over screen leaves: fade, clear, end the match and rebuild the menu, which
    /// shows the story screen while the tutorial goes on.
    /// </summary>
    private void Continue()
    {
        _lblTapToContinue.text = string.Empty;
        GameManager.instance.PlayerProfile.AddAndClearReward();
        UIController.instance.otherPopupManager.FadeUI(0.5f, fadeout =>
        {
            UIController.instance.ClearStack();

            GameManager.instance.Delay(Time.deltaTime, () =>
            {
                Singleton<TitanConnector>.instance.CleanUp(() =>
                {
                    SceneManager.LoadScene("MainMenu");
                    LoadSceneController.instance.FinishGame(fadeout);
                });
            });
        }, Color.black, null, Strings.Get(StringID.FADE_LOADING));
    }

    public override void Hide()
    {
        base.Hide();

        if (_banner != null)
        {
            _banner.Hide();
        }
    }
}
