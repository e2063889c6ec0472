using System;
using System.Collections.Generic;
using Seltalio.Common.UI;
using static UIMappings;
using UnityEngine;

/// <summary>
/// The skill tree of the selected titan: one row per skill level of the game data, unlocked as the
/// player's level unlocks them (SkillUnlockedSoFar), each offering a choice of skills. A choice in
/// an unlocked row is kept in the profile at once (SelectSkillOption) and sent to the server when
/// the popup closes (SaveSelectedSkills); the match reads it through SkillPointManager.
/// </summary>
public class SkillTreePopup : FrontScreenPopup
{
    public class SkillTreeObject
    {
        public class SkillIcon
        {
            public Sprite sprite;
            public int spriteDepth;
        }

        public SkillPointGroupData skill;
        public int index;
        /// <summary>
        /// Unlocked by the player's level.
        /// </summary>
        public bool Enabled;
        /// <summary>
        /// The last unlocked row.
        /// </summary>
        public bool Current;
        /// <summary>
        /// The chosen skill, -1 for none.
        /// </summary>
        public int Selection = -1;
        /// <summary>
        /// The icon last tapped, -1 for none.
        /// </summary>
        public int Clicked = -1;
        public ScrollView scrollView;
        public List<SkillIcon> skillicons = new List<SkillIcon>();
        public Action<SkillTreeObject> RefreshState;
    }

    public class SkillTreeListAdapter : ListAdapter<SkillTreeObject>
    {
        private SkillTreeCell cellPrefab;
        private Action<SkillTreeObject> onSkillClicked;
        private Action<bool> onFirstSelectionDone;

        public SkillTreeListAdapter(List<SkillTreeObject> skillsList, SkillTreeCell cellPrefab, Action<SkillTreeObject> onSkillClicked, Action<bool> onFirstSelectionDone) : base(skillsList)
        {
            this.cellPrefab = cellPrefab;
            this.onSkillClicked = onSkillClicked;
            this.onFirstSelectionDone = onFirstSelectionDone;
        }

        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            if (container == null)
            {
                container = new Container(cellPrefab.gameObject);
                SkillTreeCell cell = container.model.GetComponent<SkillTreeCell>();
                cell.InitCell(onSkillClicked, onFirstSelectionDone);
                container.tag = cell;
            }

            ((SkillTreeCell)container.tag).SetUpCell(GetItem(dataIndex));
            return container;
        }
    }

    private const string FIRST_SELECTION_TIP = "SkillTreeFirstSelection";

    [SerializeField]
    private ScrollView _listView;
    [SerializeField]
    private SkillTreeCell _skillTreeCellPrefab;
    [SerializeField]
    private UILabel _titleLabel;
    [SerializeField]
    private UILabel _infoTitleLabel;
    [SerializeField]
    private UILabel _infoBodyLabel;
    [SerializeField]
    private GameObject _blocker;
    [SerializeField]
    private UILabel _blockerTitleLabel;
    [SerializeField]
    private UILabel _blockerTextLabel;

    private SkillTreeListAdapter _adapter;
    private readonly List<SkillTreeObject> _contentList = new List<SkillTreeObject>();
    private bool _firstSelectionDone;

    public override void Init()
    {
        base.Init();

        _titleLabel.text = Strings.Get(StringID.SKILL_TREE_POPUP_TITLE);
        _infoTitleLabel.text = Strings.Get(StringID.SKILL_TREE_INFO_TITLE);
        _infoBodyLabel.text = Strings.Get(StringID.SKILL_TREE_INFO_BODY);
        _blockerTitleLabel.text = Strings.Get(StringID.SKILL_TREE_BLOCKER_TITLE);
        _blockerTextLabel.text = Strings.Get(StringID.SKILL_TREE_BLOCKER_TEXT);

        _listView.rootPanel.UpdateAnchors();
        _adapter = new SkillTreeListAdapter(_contentList, _skillTreeCellPrefab, SkillClicked, FirstSelectionDone);
        _listView.SetAdapter(_adapter);
    }

    /// <summary>
    /// The rows are rebuilt from the profile on every opening, once the skill icons have loaded.
    /// </summary>
    public override void Show(Action callback)
    {
        LocalPlayer player = GameManager.instance.PlayerProfile.Model;
        List<SkillPointGroupData> skills = GameManager.instance.GameData.Skills;
        List<int> selections = player.SelectedTitan.SkillSelections;
        var rows = new List<SkillTreeObject>(skills.Count);

        // The tree stays behind the blocker until the tutorial is complete.
        _blocker.SetActive(!player.TutorialCompleted);

        KAssetManager.GetAssets(manager =>
        {
            for (int i = 0; i < skills.Count; i++)
            {
                var row = new SkillTreeObject
                {
                    skill = skills[i],
                    index = i,
                    Enabled = i < player.SkillUnlockedSoFar,
                    Current = i == player.SkillUnlockedSoFar - 1,
                    Selection = i < selections.Count ? selections[i] : -1,
                    scrollView = _listView
                };
                row.Clicked = row.Selection;
                foreach (SkillPointData skillPoint in skills[i].skillPoints)
                {
                    var icon = new SkillTreeObject.SkillIcon { spriteDepth = (int)skillPoint.iconType + 1 };
                    row.skillicons.Add(icon);
                    manager.GetFilteredIcon(new KAssetManager.IconFilter { titanData = player.SelectedTitan.Titan.titanData, iconType = skillPoint.iconType },
                        icons => icon.sprite = icons.GetSprite(skillPoint.spriteIndex));
                }
                rows.Add(row);
            }
        }, () =>
        {
            _contentList.Clear();
            _contentList.AddRange(rows);
            _listView.SetSelection(Mathf.Max(0, player.SkillUnlockedSoFar - 1), ContainerPivot.Top, 0);
        });

        base.Show(callback);
    }

    /// <summary>
    /// Unsaved choices go to the server as the popup closes; then the first selection's tip, whose
    /// answer holds the saved choices (an earlier answer would replace the unsaved ones).
    /// </summary>
    public override void Hide()
    {
        LocalPlayerManager profile = GameManager.instance.PlayerProfile;
        UIController.instance.otherPopupManager.ActivateBlocker(true, true, true);
        profile.SaveSelectedSkills(profile.Model.SelectedTitan, profile.Model.SelectedTitan.SkillSelections, (result, player) =>
        {
            UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
            result.ValidateSuccess(() =>
                {
                    if (_firstSelectionDone)
                    {
                        GameManager.instance.TutorialManager.MarkTutorialElementAsSeen(FIRST_SELECTION_TIP);
                    }
                })
                .ValidateFailure(null)
                .ValidateTimeOut(null)
                .ValidateCouldNotConnect(null)
                .ValidateUpdateTheApp()
                .ValidateServerRunningOldVersion(null);
        });

        base.Hide();
    }

    /// <summary>
    /// A tap in an unlocked row chooses that skill; in a locked row it only frames the icon.
    /// </summary>
    private void SkillClicked(SkillTreeObject row)
    {
        if (row.Enabled)
        {
            GameManager.instance.PlayerProfile.SelectSkillOption(row.index, row.Clicked);
            row.Selection = row.Clicked;
        }
        row.RefreshState.SafeInvoke(row);
    }

    private void FirstSelectionDone(bool done)
    {
        _firstSelectionDone |= done;
    }
}
