/*
 * Fills a scrolling list with one cell per level-up reward and rebuilds it whenever the player's
 * level changes. Awake subscribes to the profile's level-change event and attaches an adapter that
 * serves a content list owned by the container. After assets are available, UpdateScrollData
 * clears and refills that list from the game's level table and marks the next level to reach as
 * the current cell. It then scrolls to that cell from the second callback passed to GetAssets. The
 * adapter chooses one of two cell prefabs per item and keeps the cell component in the container's
 * tag so that reused containers can be bound again. OnDestroy removes the handler.
 */
using System.Text;
using Seltalio.Common.UI;
using static UIMappings;
using UnityEngine;
using System.Collections.Generic;

public class LevelUpRewardsContainer : MonoBehaviour
{
    /// <summary>
    /// The same list object held in _contentList is handed to the base constructor, so
    /// UpdateScrollData changes what the adapter serves by clearing and adding to that list rather
    /// than by creating a new adapter.
    /// </summary>
    public class LevelUpRewardsListAdapter : ListAdapter<LevelUpRewardsListAdapter.LevelUpCellObject>
    {
        /// <summary>
        /// View model for one row, built in UpdateScrollData and passed whole to the cell's
        /// SetCell.
        /// </summary>
        public class LevelUpCellObject
        {
            public bool isCurrentLevel;
            /// <summary>
            /// True for every level below the next one to reach, so the current row itself counts
            /// as not passed.
            /// </summary>
            public bool isLevelPassed;
            public LevelUpData level;
            public string rewardTitle;
            public string rewardName;
            public SpriteHolder spriteHolder;


            /// <summary>
            /// The left and right slots take the first two skill icons, and the centre slot takes
            /// an upgrade icon. Slots that no callback fills keep a null sprite and depth 0.
            /// </summary>
            public class SpriteHolder
            {
                public Sprite leftSprite;
                public int leftSpriteDepth;
                public Sprite rightSprite;
                public int rightSpriteDepth;
                public Sprite certerSprite;
                public int certerSpriteDepth;
            }
        }

        /// <summary>
        /// Model type IDs returned by GetModelType, with a separate value for each of the two cell
        /// layouts.
        /// </summary>
        private const int LEVEL_CELL = 1;
        private const int LEVEL_CELL_CURRENT = 2;

        private GameObject levelUpRewardsCell;
        private GameObject levelUpRewardsCellCurrent;
        private ScrollView scrollview;

        public LevelUpRewardsListAdapter(List<LevelUpCellObject> levelsList, GameObject levelUpCell, GameObject levelUpCellCurrent, ScrollView scrollView) : base(levelsList)
        {
            levelUpRewardsCell = levelUpCell;
            levelUpRewardsCellCurrent = levelUpCellCurrent;
            scrollview = scrollView;
        }

        public override int GetModelType(int index)
        {
            // The only test is isCurrentLevel, so every other row, passed or not, shares the
            // ordinary layout.
            return GetItem(index).isCurrentLevel ? LEVEL_CELL_CURRENT : LEVEL_CELL;
        }

        /// <summary>
        /// Builds a container from the matching prefab only when none is passed in. It initializes
        /// that cell with the scroll view and stores the cell in tag, then binds the item's data on
        /// every call. The cast of tag assumes that a reused container was built for the same cell
        /// type as this item.
        /// </summary>
        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            var item = GetItem(dataIndex);
            if (container == null)
            {
                if (item.isCurrentLevel)
                {
                    container = new Container(levelUpRewardsCellCurrent);
                    LevelUpRewardListCellCurrent cellCurrent = container.model.GetComponent<LevelUpRewardListCellCurrent>();
                    cellCurrent.Init(scrollview);
                    container.tag = cellCurrent;
                }
                else
                {
                    container = new Container(levelUpRewardsCell);
                    LevelUpRewardListCell cell = container.model.GetComponent<LevelUpRewardListCell>();
                    cell.Init(scrollview);
                    container.tag = cell;
                }
            }

            if (item.isCurrentLevel)
            {
                // Same object as item above; fetched again by index.
                LevelUpCellObject cellItem = GetItem(dataIndex);
                LevelUpRewardListCellCurrent cellTag = (LevelUpRewardListCellCurrent)container.tag;

                cellTag.SetCell(cellItem);
            }
            else
            {
                LevelUpCellObject cellItem = GetItem(dataIndex);
                LevelUpRewardListCell cellTag = (LevelUpRewardListCell)container.tag;

                cellTag.SetCell(cellItem);
            }

            return container;
        }
    }

    [SerializeField]
    private ScrollView _listView;
    [SerializeField]
    private UIPanel _scrollPanel;
    [SerializeField]
    private LevelUpRewardListCell _levelUpRewardListCell;
    [SerializeField]
    private LevelUpRewardListCellCurrent _levelUpRewardListCellCurrent;

    private LevelUpRewardsListAdapter _adapter;

    private readonly List<LevelUpRewardsListAdapter.LevelUpCellObject> _contentList = new List<LevelUpRewardsListAdapter.LevelUpCellObject>();

    void Awake()
    {
        // Nothing in Awake fills the list, so it stays empty until this event first fires.
        GameManager.instance.PlayerProfile.OnLevelChanged += UpdateScrollData;

        _listView.rootPanel.UpdateAnchors();
        // The serialized cell components serve only as the source of the prefab objects that each
        // new Container is built from.
        _adapter = new LevelUpRewardsListAdapter(_contentList, _levelUpRewardListCell.gameObject, _levelUpRewardListCellCurrent.gameObject, _listView);
        _listView.SetAdapter(_adapter);
    }

    void OnDestroy()
    {
        // Must mirror the Awake subscription; otherwise the profile would go on calling
        // UpdateScrollData on a destroyed component.
        GameManager.instance.PlayerProfile.OnLevelChanged -= UpdateScrollData;        
    }

    /// <summary>
    /// Rebuilds every row for the given experience levels and then scrolls to the row of the next
    /// level to reach.
    /// </summary>
    private void UpdateScrollData(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levelDictionary)
    {
        // Read once, before loading starts, and used for every icon filter below.
        TitanData titanData = GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData;
        // Captured by both lambdas: the first writes it while building rows, and the second reads
        // it to scroll. It stays 0 if no row matches.
        int indexToScrollTo = 0;
        
        KAssetManager.GetAssets(assetManager =>
                                {
                                    // Looks only at the first reward of a level, so it assumes
                                    // each level has at least one reward. The holder is returned
                                    // at once, and the icon callbacks fill it in whenever they
                                    // run.
                                    System.Func<LevelUpData, LevelUpRewardsListAdapter.LevelUpCellObject.SpriteHolder> rewardsToSpriteCell = (lvl) =>
                                                                                                                                                {
                                                                                                                                                    RewardItem rewardItem = lvl.rewards[0];
                                                                                                                                                    var spriteHolder = new LevelUpRewardsListAdapter.LevelUpCellObject.SpriteHolder();

                                                                                                                                                    if (rewardItem is SkillRewardItem)
                                                                                                                                                    {
                                                                                                                                                        List<SkillPointData> skills = ((SkillRewardItem)rewardItem).items;
                                                                                                                                                        for (int index = 0; index < skills.Count; index++)
                                                                                                                                                        {
                                                                                                                                                            // The per-iteration copy is required because C# for
                                                                                                                                                            // loops share one loop variable. A callback that
                                                                                                                                                            // runs after the loop would otherwise read index
                                                                                                                                                            // equal to skills.Count.
                                                                                                                                                            int tmp = index;
                                                                                                                                                            assetManager.GetFilteredIcon(new KAssetManager.IconFilter() { titanData = titanData, iconType = skills[index].iconType }, (icon) =>
                                                                                                                                                            {
                                                                                                                                                                // Only the first two skills get a slot; icons for
                                                                                                                                                                // any further skills are requested but dropped.
                                                                                                                                                                if (tmp == 0)
                                                                                                                                                                {
                                                                                                                                                                    spriteHolder.leftSprite = icon.GetSprite(skills[tmp].spriteIndex);
                                                                                                                                                                    // Depth is the icon type's enum value plus one, so a
                                                                                                                                                                    // type with value 2 gets depth 3, and even value 0
                                                                                                                                                                    // ends up above the default depth of 0.
                                                                                                                                                                    spriteHolder.leftSpriteDepth = (int)skills[tmp].iconType + 1;
                                                                                                                                                                }
                                                                                                                                                                else if (tmp == 1)
                                                                                                                                                                {
                                                                                                                                                                    spriteHolder.rightSprite = icon.GetSprite(skills[tmp].spriteIndex);
                                                                                                                                                                    spriteHolder.rightSpriteDepth = (int)skills[tmp].iconType + 1;
                                                                                                                                                                }
                                                                                                                                                            });
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                    else if (rewardItem is UpgradeRewardItem)
                                                                                                                                                    {
                                                                                                                                                        var upgrade = (UpgradeRewardItem)rewardItem;
                                                                                                                                                        assetManager.GetFilteredIcon(new KAssetManager.IconFilter
                                                                                                                                                            {
                                                                                                                                                                titanData = titanData,
                                                                                                                                                                iconType = KAssetManager.IconTypes.Upgrades
                                                                                                                                                            }, 
                                                                                                                                                            (icon) =>
                                                                                                                                                            {
                                                                                                                                                                // The upgrade type's enum value is used directly as
                                                                                                                                                                // the sprite index in the upgrade icon set.
                                                                                                                                                                spriteHolder.certerSprite = icon.GetSprite((int)upgrade.type);
                                                                                                                                                                spriteHolder.certerSpriteDepth = 1;
                                                                                                                                                            });
                                                                                                                                                    }
                                                                                                                                                    return spriteHolder;
                                                                                                                                                };

                                    _scrollPanel.UpdateAnchors();
                                    // Clearing first keeps repeated level changes from appending
                                    // duplicate rows.
                                    _contentList.Clear();


                                    var currentLevel = GameManager.instance.GameData.GetCurrentLevel(levelDictionary);

                                    // Entry 0 is skipped, so entry i becomes row i-1. With
                                    // Levels.Count of 10, rows 0 to 8 come from entries 1 to 9.
                                    for (int i = 1; i<GameManager.instance.GameData.Levels.Count; i++)
                                    {
                                        LevelUpData currentLevelData = GameManager.instance.GameData.Levels[i];
                                        // The current row is the entry one level above the
                                        // player's. If the player is at level 4, the entry with
                                        // level 5 is marked, and its row index becomes the scroll
                                        // target.
                                        if (currentLevelData.level == currentLevel.level + 1)
                                        {
                                            indexToScrollTo = i-1;
                                        }
                                        var listCell = new LevelUpRewardsListAdapter.LevelUpCellObject
                                        {
                                            level = currentLevelData,
                                            isCurrentLevel = currentLevelData.level == currentLevel.level + 1,
                                            isLevelPassed = currentLevelData.level < currentLevel.level + 1,
                                            rewardTitle = string.Format(Strings.Get(StringID.LEVEL_UP_REWARD_CELL_TITLE), currentLevelData.level + 1), // Level 1 is hard-coded
                                            rewardName = GetRewardName(currentLevelData),
                                            spriteHolder = rewardsToSpriteCell(currentLevelData)
                                        };

                                        _contentList.Add(listCell);
                                    }

                                    // At the Paragons level no entry is one level above, so one
                                    // extra row for the current level is appended with the max
                                    // title. Its index is Levels.Count - 1, which is 9 when the
                                    // count is 10, just after the last ordinary row.
                                    if (currentLevel.level == GameManager.instance.GameData.Paragons.level)
                                    {
                                        indexToScrollTo = GameManager.instance.GameData.Levels.Count - 1;
                                        var listCell = new LevelUpRewardsListAdapter.LevelUpCellObject
                                        {
                                            level = currentLevel,
                                            isCurrentLevel = true,
                                            rewardTitle = Strings.Get(StringID.LEVEL_UP_MAX_REWARD_CELL_TITLE),
                                            rewardName = GetRewardName(currentLevel),
                                            spriteHolder = rewardsToSpriteCell(currentLevel)
                                        };

                                        _contentList.Add(listCell);
                                    }
        

        }, () =>
        {
            // Runs after the row-building callback, so indexToScrollTo already holds the chosen
            // row and is placed at the top of the view.
            _listView.SetSelection(indexToScrollTo, ContainerPivot.Top);
        });
    }

    /// <summary>
    /// Formats each reward's title with its amount string as argument {0} and joins the results
    /// with commas and no spaces. Titles "{0} Gold" and "{0} Gems" with amounts 100 and 5 give "100
    /// Gold,5 Gems", and a level with no rewards gives an empty string.
    /// </summary>
    private string GetRewardName(LevelUpData level)
    {
        StringBuilder sb = new StringBuilder();

        foreach (var reward in level.rewards)
        {
            if (sb.Length > 0)
            {
                sb.Append(",");
            }
            sb.Append(string.Format(reward.RewardTitle, reward.GetAmountAsString()));
        }

        return sb.ToString();
    }
}
