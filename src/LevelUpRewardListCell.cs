/*
 * Shows one row of the level-up reward list: the reward title and name, a token or gold pouch icon
 * for currency rewards, and a framed picture for upgrade or skill rewards. Levels already passed
 * get a checkmark and greyed colors. Init must run before SetCell, because it reads the white
 * label color and records the prefab's sprite depths, which SetCell adds per-item offsets to. Only
 * the first reward of the level decides which icons are visible.
 */
using Seltalio.Common;
using UnityEngine;

public class LevelUpRewardListCell : MonoBehaviour
{
    [SerializeField] private UILabel _lblLevelReward;
    [SerializeField] private UILabel _lblRewardName;
    [SerializeField] private UIWidget _widget;
    [SerializeField] private UISprite _chekmarkSprite;
    [SerializeField] private UISprite _tokenSprite;
    [SerializeField] private UISprite _pouchGoldSprite;
    [SerializeField] private UI2DSprite _upgradeFrame2DSprite;
    [SerializeField] private UISprite _upgradeFrameGlow;
    [SerializeField] private UISprite _spellbindingLeftFrameSprite;
    [SerializeField] private UI2DSprite _spellbindingLeftFrame2DSprite;
    [SerializeField] private UISprite _spellbindingRightFrameSprite;
    [SerializeField] private UI2DSprite _spellbindingRightFrame2DSprite;
    [SerializeField] private UILabelStylesData labelStylesData;

    /// <summary>
    /// Tint of the "White" label style, read in Init and applied to the skill frame sprites of
    /// passed levels.
    /// </summary>
    private Color _whiteColor;
    private ScrollView _scrollView;
    /// <summary>
    /// Prefab depths captured in Init, so that each SetCell adds its offset to the original depth
    /// rather than to the depth left by the previous bind.
    /// </summary>
    private int _depthLeftSprite;
    private int _depthRightprite;
    private int _depthCenterSprite;


    public void Init(ScrollView scrollView)
    {
        _whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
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

        // Only rewards[0] is inspected, so a level must have at least one reward. A currency
        // reward whose type is neither token nor gold shows neither icon.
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
        _spellbindingLeftFrameSprite.gameObject.SetActive(levelCellObject.level.rewards[0] is SkillRewardItem);
        _spellbindingRightFrameSprite.gameObject.SetActive(levelCellObject.level.rewards[0] is SkillRewardItem);
        _chekmarkSprite.gameObject.SetActive(levelCellObject.isLevelPassed);

        // With a base depth of 10, an offset of 3 gives 13; if the cell is reused with an offset
        // of 1, it gives 11, not 14.
        _spellbindingLeftFrame2DSprite.depth = _depthLeftSprite + levelCellObject.spriteHolder.leftSpriteDepth;
        _spellbindingLeftFrame2DSprite.sprite2D = levelCellObject.spriteHolder.leftSprite;
        _spellbindingRightFrame2DSprite.depth = _depthRightprite + levelCellObject.spriteHolder.rightSpriteDepth;
        _spellbindingRightFrame2DSprite.sprite2D = levelCellObject.spriteHolder.rightSprite;
        _upgradeFrame2DSprite.depth = _depthCenterSprite + levelCellObject.spriteHolder.certerSpriteDepth;
        // The glow always sits one depth above the upgrade frame, whatever offset the frame
        // received.
        _upgradeFrameGlow.depth = _upgradeFrame2DSprite.depth + 1;
        _upgradeFrame2DSprite.sprite2D = levelCellObject.spriteHolder.certerSprite;
        
        if(levelCellObject.isLevelPassed)
        {
            _pouchGoldSprite.color = _tokenSprite.color = new Color32(128, 128, 128, 255);
            _spellbindingRightFrameSprite.spriteName = _spellbindingLeftFrameSprite.spriteName = "Orb-Frame";
            _lblLevelReward.color = new Color32(105, 105, 105, 255);
            _lblRewardName.color = new Color32(70, 70, 70, 255);
            // Order matters here: this line paints the frame sprites and both 2D sprites white,
            // then the next line repaints the 2D sprites, the upgrade frame and the glow dark
            // grey. As a result, only the two frame sprites stay white.
            _spellbindingLeftFrameSprite.color = _spellbindingRightFrameSprite.color = _spellbindingLeftFrame2DSprite.color = _spellbindingRightFrame2DSprite.color = _whiteColor;
            _upgradeFrameGlow.color = _spellbindingRightFrame2DSprite.color = _spellbindingLeftFrame2DSprite.color = _upgradeFrame2DSprite.color = new Color32(80, 80, 80, 255);
        }
        else
        {
            // Unpassed levels reset every color that the passed branch changes. A reused cell
            // needs this because it may have shown a passed level before.
            _spellbindingRightFrameSprite.spriteName = _spellbindingLeftFrameSprite.spriteName = "Orb-Frame_selected";
            _lblLevelReward.color = new Color32(105, 105, 105, 255);
            _lblRewardName.color = new Color32(122, 104, 31, 255);
            _upgradeFrameGlow.color = _spellbindingRightFrame2DSprite.color = _spellbindingRightFrameSprite.color = _spellbindingLeftFrame2DSprite.color = _spellbindingLeftFrameSprite.color = _upgradeFrame2DSprite.color = _tokenSprite.color = _pouchGoldSprite.color = new Color32(128,128,128,255);
        }

    }
}
