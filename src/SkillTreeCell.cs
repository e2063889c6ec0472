/*
 * Shows one level row of the skill tree: its label, a background that marks the current level, one
 * button per skill icon, and the text of the selected skill. SetUpCell binds a skill object and
 * subscribes to its RefreshState event so the row redraws when the object signals a change; the
 * subscription moves with each rebind and is dropped in OnDestroy. Icon clicks store the clicked
 * index on the skill object and report it through the action given in InitCell. Until the
 * first-selection tip has been seen, OnEnable shows a tutorial marker on the enabled row with
 * index 0 and locks scrolling, and ButtonClicked can unlock it again.
 */
using Seltalio.Common;
using System;
using System.Collections.Generic;

using UnityEngine;

public class SkillTreeCell : MonoBehaviour
{
    [SerializeField] private UILabel _lblName;
    [SerializeField] private UILabel _lblDescription;
    [SerializeField] private UISprite _fillSprite;
    [SerializeField] private GameObject _notificationTutorial;
    [SerializeField] private List<SkillIconObject> icons;
    [SerializeField] private UILabelStylesData labelStylesData;
    [SerializeField] private UISprite _notificationBadge;

    private const string BACKGROUND_CURRENT_LEVEL = "skilltree_backdrop_current";
    private const string BACKGROUND_LEVEL = "skilltree_backdrop";

    private Color _whiteColor, _backgroundColor;
    private SkillTreePopup.SkillTreeObject _skill;
    private Action<SkillTreePopup.SkillTreeObject> _onSkillClicked;
    private Action<bool> _onFirstSelectionDone;
    /// <summary>
    /// Depth base for the icon sprites. Awake leaves it holding the prefab depth of the last icon,
    /// and SetIcon adds each item's sprite offset to it.
    /// </summary>
    private int baseDepth;

    [Serializable]
    public class SkillIconObject
    {
        public GameObject btnSkill;
        public UISprite btnSprite_frame;
        public GameObject btnSprite_glow;
        public UI2DSprite Sprite2D;
        public TweenScale tweenScale;
        public BoxCollider btnSkillBoxCollider;
    }

    void Awake()
    {
        _whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
        _backgroundColor = labelStylesData.GetColorAndEffectsStyle("BackgroundColor").ColorTint;
        for (int i = 0; i < icons.Count; i++)
        {
            baseDepth = icons[i].Sprite2D.depth;
            UIEventListener.Get(icons[i].btnSkill).onClick += ButtonClicked;
        }
    }

    public void InitCell(Action<SkillTreePopup.SkillTreeObject> onSkillClicked, Action<bool> onFirstSelectionDone)
    {
        _onFirstSelectionDone = onFirstSelectionDone;
        _onSkillClicked = onSkillClicked;
    }

    public void SetUpCell(SkillTreePopup.SkillTreeObject skill)
    {
        // Leaving the previous skill's event before joining the new one means a reused row redraws
        // only for the skill it currently shows.
        if (_skill != null)
        {
            _skill.RefreshState -= SetUpCell;
        }
        _skill = skill;
        _skill.RefreshState += SetUpCell;
        _lblName.text = Strings.Get(StringID.SKILL_TREE_LEVEL) + " " + _skill.skill.level;
        _fillSprite.spriteName = skill.Current ? BACKGROUND_CURRENT_LEVEL : BACKGROUND_LEVEL;
        _fillSprite.color = skill.Current ? _whiteColor : _backgroundColor;
        // The badge shows only on an enabled row where nothing is selected yet, that is, where
        // Selection is below zero.
        _notificationBadge.enabled = skill.Enabled && skill.Selection < 0;
        SetIcon(skill);
        SetSelection(skill);
        SetClick(skill);
    }

    void OnEnable()
    {
        // While the tip is unseen, scrolling is locked for every row whose skill has no click yet,
        // not only for the row that shows the marker.
        var firstSelectionTipMade = GameManager.instance.PlayerProfile.Model.TipsSeen.Contains("SkillTreeFirstSelection");
        if (!firstSelectionTipMade && _skill != null && _skill.Clicked == -1)
        {
            EnableTutorialNotification(_skill.Enabled && _skill.index == 0);
            _skill.scrollView.uiScrollView.enabled = false;
        }
    }

    public void EnableTutorialNotification(bool enabled)
    {
        _notificationTutorial.transform.localScale = enabled ? Vector3.one : Vector3.zero;
        _notificationTutorial.SetActive(enabled);
    }

    void OnDestroy()
    {
        if (_skill != null)
        {
            _skill.RefreshState -= SetUpCell;
        }
    }

    void SetClick(SkillTreePopup.SkillTreeObject skillObj)
    {
        // Starts with the none-selected or the locked text; the loop then replaces it with the
        // name of the selected skill point. Clicked chooses the highlighted frame while Selection
        // chooses the text, so the two can differ.
        _lblDescription.text = skillObj.Enabled ? Strings.Get(StringID.SKILL_TREE_NONE_SELECTED) : Strings.Get(StringID.SKILL_TREE_LOCKED);

        // The loop stops at the shorter of the icon list and the skill point array, so a Selection
        // outside either keeps the default text.
        for (int i = 0; i < icons.Count && i < skillObj.skill.skillPoints.Length; i++)
        {
            if (i == skillObj.Clicked)
                icons[i].btnSprite_frame.spriteName = "Orb-Frame_selected";
            else
                icons[i].btnSprite_frame.spriteName = "Orb-Frame";

            if (i == skillObj.Selection)
            {
                _lblDescription.text = skillObj.skill.skillPoints[i].localizedName;
            }
        }
    }

    void SetSelection(SkillTreePopup.SkillTreeObject skillObj)
    {
        for (int i = 0; i < icons.Count; i++)
        {
            icons[i].btnSprite_glow.SetActive(i == skillObj.Selection);
        }
    }

    void SetIcon(SkillTreePopup.SkillTreeObject skill)
    {
        for (int i = 0; i < icons.Count && i < skill.skillicons.Count; i++)
        {
            icons[i].Sprite2D.sprite2D = skill.skillicons[i].sprite;
            icons[i].Sprite2D.depth = baseDepth + skill.skillicons[i].spriteDepth;
            UIWidget widget = icons[i].btnSkill.GetComponent<UIWidget>();
            // A disabled skill dims the labels and icons to half alpha. The labels are set only
            // inside the loop, so with no icons their alpha keeps its previous value.
            float alphaValue = skill.Enabled ? 1 : .5f;
            _lblDescription.alpha = _lblName.alpha = widget.alpha = alphaValue;
        }
    }

    void ButtonClicked(GameObject sender)
    {
        EnableTutorialNotification(false);

        // A click on the enabled row with index 0 reports that the first selection is done, even
        // if that icon was already clicked.
        if (_skill.Enabled && _skill.index == 0)
        {
            _onFirstSelectionDone.SafeInvoke(true);
        }

        // Scrolling is unlocked only if it was locked, and then only when the skill is enabled and
        // the tip is recorded as seen.
        if (!_skill.scrollView.uiScrollView.enabled)
        {
            _skill.scrollView.uiScrollView.enabled = _skill.Enabled && GameManager.instance.PlayerProfile.Model.TipsSeen.Contains("SkillTreeFirstSelection");
        }

        for (int i = 0; i < icons.Count; i++)
        {
            // The pressed icon always replays its scale tween. Pressing the icon that is already
            // clicked stops there, while a new index updates Clicked, reports the skill and plays
            // the select sound.
            if (sender == icons[i].btnSkill)
            {
                icons[i].tweenScale.ResetToBeginning();
                icons[i].tweenScale.PlayForward();
            }
            if (sender == icons[i].btnSkill)
            {
                if (_skill.Clicked != i)
                {
                    _skill.Clicked = i;
                    _onSkillClicked.SafeInvoke(_skill);
                    TitanAudioManager.GetMainMenuAudio().uiSelectSkill.Play();
                    break;
                }
            }

        }
    }
}
