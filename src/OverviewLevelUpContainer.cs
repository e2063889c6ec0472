/*
 * Shows the player's progress toward the next level and the rewards that level grants, and
 * refreshes whenever the profile reports a level change or a titan selection change. Both events
 * lead into a single UpdateLevel path. That path reads the profile's levels dictionary, fills the
 * XP bar, the reward slots and the next-level model, and writes a comma-separated reward label.
 * The handlers are subscribed in Awake and removed in OnDestroy. Nothing is updated until the
 * tutorial is completed.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
public class OverviewLevelUpContainer : MonoBehaviour
{
    [SerializeField]
    private UiMeshRenderer _levelupMeshRenderer;
    [SerializeField]
    private GameObject _rewardModelHolder;
    [SerializeField]
    private UILabel _lblNextLevelReward;
    [SerializeField]
    private UILabel _lblRewardAmountAndName;
    [SerializeField]
    private XpBarScript _xpbar;
    [SerializeField]
    private UIMappings.ListOfGameObjectList _levelUpRewards = new UIMappings.ListOfGameObjectList();
    [SerializeField]
    private UIMappings.ListOfGameObjectList _levelUpModel = new UIMappings.ListOfGameObjectList();

    [SerializeField]
    private UiMeshRenderer _levelMeshRenderer;
    private void Awake()
    {
        _lblNextLevelReward.text = Strings.Get(StringID.PROFILE_POPUP_NEXT_LEVEL);
        // Both profile events are routed to UpdateLevel overloads, so a level change and a titan
        // switch redraw the same widgets.
        GameManager.instance.PlayerProfile.OnLevelChanged += UpdateLevel;
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged += UpdateLevel;
        UIController.ScreenManager.UIScreen.CreateModule<Splash>(this.gameObject, "LoadingBackground");
    }

    private void OnDestroy()
    {
        GameManager.instance.PlayerProfile.OnLevelChanged -= UpdateLevel;
        GameManager.instance.PlayerProfile.OnTitanSelectionChanged -= UpdateLevel;
    }

    /// <summary>
    /// The selection itself is ignored; levels are re-read from the profile model so this event
    /// shares the level-change path.
    /// </summary>
    private void UpdateLevel(TitanSelection selectedTitan)
    {
        UpdateLevel(GameManager.instance.PlayerProfile.Model.levels);
    }

    private void UpdateLevel(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels)
    {
        // While the tutorial is incomplete, every widget keeps whatever it last showed.
        if (GameManager.instance.PlayerProfile.Model.TutorialCompleted)
        {
            _xpbar.SetXpbar(GameManager.instance.GameData.GetCurrentlevelProgress(levels));
            var nextUpperBoundLevel = GameManager.instance.GameData.GetUpperBoundLevel(levels);
            _levelUpRewards.PopulateRewards(nextUpperBoundLevel.rewards, items =>
            {
                foreach (var item in items)
                {
                    item.SetMode(MysteryBoxItem.Mode.LevelUp, null);
                }
                // Renderers are refreshed inside the callback so they pick up the newly populated
                // items.
                _levelupMeshRenderer.RefreshRenderers(false);
            });
            _levelUpModel.PopulateRewards(new List<RewardItem> { new LevelUpRewardItem()
            {
                // The model shows the level after the upper bound, except at int.MaxValue where
                // adding one would overflow: a bound of 4 shows 5.
                Amount = nextUpperBoundLevel.level != int.MaxValue ? nextUpperBoundLevel.level + 1 : nextUpperBoundLevel.level
            }}, list =>
            {
                _levelMeshRenderer.RefreshRenderers(false);
            });
            var builder = new StringBuilder();
            foreach (var item in nextUpperBoundLevel.rewards)
            {
                // A separator goes only between entries, so two rewards give "A,B" with no leading
                // or trailing comma.
                if (builder.Length != 0)
                {
                    builder.Append(",");
                }
                // RewardTitle is used as a format string, with the amount text filling its
                // placeholder.
                builder.Append(string.Format(item.RewardTitle, item.GetAmountAsString()));
            }
            _lblRewardAmountAndName.text = builder.ToString();
        }
    }
}
