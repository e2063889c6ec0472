/*
 * Shows the reward row for the player's current level. It uses the same title, name, icon, frame
 * and depth logic as the regular reward row, but has no checkmark and changes no colors, so the
 * tints stay as set on the prefab. Init must run before SetCell, because it sets the row width
 * from the scroll view and records the prefab sprite depths.
 */
using Seltalio.Common;
using UnityEngine;

public class LevelUpRewardListCellCurrent : MonoBehaviour
{
    [SerializeField] private UILabel _lblLevelReward;
    [SerializeField] private UILabel _lblRewardName;
    [SerializeField] private UIWidget _widget;
    [SerializeField] private UISprite _tokenSprite;
    [SerializeField] private UISprite _pouchGoldSprite;
    [SerializeField] private UI2DSprite _upgradeFrame2DSprite;
    [SerializeField] private UISprite _upgradeFrameGlow;
    [SerializeField] private UISprite _spellbindingLeftFrameSprite;
    [SerializeField] private UI2DSprite _spellbindingLeftFrame2DSprite;
    [SerializeField] private UISprite _spellbindingRightFrameSprite;
    [SerializeField] private UI2DSprite _spellbindingRightFrame2DSprite;

    private ScrollView _scrollView;
    /// <summary>
    /// Original prefab depths; SetCell adds the item's offsets to these, so repeated binds do not
    /// pile up depth.
    /// </summary>
    private int _depthLeftSprite;
    private int _depthRightprite;
    private int _depthCenterSprite;


    public void Init(ScrollView scrollView)
    {
        _scrollView = scrollView;
        _widget.width = (int)_scrollView.rootPanel.width;
        _depthLeftSprite = _spellbindingLeftFrame2DSprite.depth;
        _depthRightprite = _spellbindingRightFrame2DSprite.depth;
        _depthCenterSprite = _upgradeFrame2DSprite.depth;
    }

    public void SetCell(LevelUpRewardsContainer.LevelUpRewardsListAdapter.LevelUpCellObject levelCellObject)
    {
        _lblLevelReward.text = levelCellObject.rewardTitle;
        _lblRewardName.text = levelCellObject.rewardName;

        // Only the first reward is checked, so the level's rewards must not be empty. A currency
        // other than token or gold hides both currency icons.
        if (levelCellObject.level.rewards[0] is CurrencyRewardItem)
        {
            var currencyReward = (CurrencyRewardItem)levelCellObject.level.rewards[0];
            _tokenSprite.gameObject.SetActive(currencyReward.type == GameCurrencyConstants.Token);
            _pouchGoldSprite.gameObject.SetActive(currencyReward.type == GameCurrencyConstants.Gold);
        }
        else
        {
            _tokenSprite.gameObject.SetActive(false);
            _pouchGoldSprite.gameObject.SetActive(false);
        }

        _upgradeFrame2DSprite.gameObject.SetActive(levelCellObject.level.rewards[0] is UpgradeRewardItem);
        // Both side frames appear together, and only for a skill reward; an upgrade reward shows
        // the center frame instead.
        _spellbindingLeftFrameSprite.gameObject.SetActive(levelCellObject.level.rewards[0] is SkillRewardItem);
        _spellbindingRightFrameSprite.gameObject.SetActive(levelCellObject.level.rewards[0] is SkillRewardItem);

        _spellbindingLeftFrame2DSprite.depth = _depthLeftSprite + levelCellObject.spriteHolder.leftSpriteDepth;
        _spellbindingLeftFrame2DSprite.sprite2D = levelCellObject.spriteHolder.leftSprite;
        _spellbindingRightFrame2DSprite.depth = _depthRightprite + levelCellObject.spriteHolder.rightSpriteDepth;
        _spellbindingRightFrame2DSprite.sprite2D = levelCellObject.spriteHolder.rightSprite;
        _upgradeFrame2DSprite.depth = _depthCenterSprite + levelCellObject.spriteHolder.certerSpriteDepth;
        // Keeps the glow one depth above the upgrade frame: a frame at depth 12 puts the glow at
        // 13.
        _upgradeFrameGlow.depth = _upgradeFrame2DSprite.depth + 1;
        _upgradeFrame2DSprite.sprite2D = levelCellObject.spriteHolder.certerSprite;

    }
}
