/*
 * Fills a popup with a title, icon and description and two reward rows, chance and guaranteed,
 * each with its own banner. Each row lays out its active items centred on its own container, and
 * then the two containers are placed side by side as one block centred on zero, with a gap between
 * them. Laying out the containers uses the widths that SetData has just computed, so the rows must
 * be filled first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MysteryBoxRewardsPopup : PopupWithCloseButton
{
    [SerializeField] private UILabel _topTitle;
    [SerializeField] private UISprite _topIcon;
    [SerializeField] private UILabel _description;
    [SerializeField] private RewardGroup _chanceGroup;
    [SerializeField] private RewardGroup _guaranteedGroup;

    /// <summary>
    /// Horizontal gap in pixels between the chance row and the guaranteed row.
    /// </summary>
    [SerializeField] private int _spacing;

    public void Show(string title, string iconSpriteName, string description, List<MysteryBoxShopBundle.RewardsPopupItem> chanceRewards, List<MysteryBoxShopBundle.RewardsPopupItem> guaranteedRewards, Action<Action> hideAction = null)
    {
        Show(hideAction);

        _topTitle.text = title;
        _topIcon.spriteName = iconSpriteName;
        _topIcon.ResetAndUpdateAnchors();
        _description.text = description;

        _chanceGroup.bannerLabel.text = Strings.Get(StringID.MYSTERYBOX_REWARDS_POPUP_LEFT_TITLE);
        _guaranteedGroup.bannerLabel.text = Strings.Get(StringID.MYSTERYBOX_REWARDS_POPUP_RIGHT_TITLE);

        // With no guaranteed rewards, the chance rewards go into the guaranteed row and the chance
        // row is emptied, which hides its banner and gives it a width of zero.
        if(guaranteedRewards.Count > 0)
        {
            _chanceGroup.SetData(chanceRewards);
            _guaranteedGroup.SetData(guaranteedRewards);
        }
        else
        {
            _guaranteedGroup.SetData(chanceRewards);
            _chanceGroup.SetData(new List<MysteryBoxShopBundle.RewardsPopupItem>());
        }

        // Integer centring. With chance 200, guaranteed 100 and spacing 20, pos is -160, so the
        // chance centre is -60 and spans -160 to 40. The guaranteed centre is -160 + 200 + 20 + 50
        // = 110, so it spans 60 to 160.
        var pos = (_chanceGroup.Size + _guaranteedGroup.Size + _spacing) / -2;

        var localPos = _chanceGroup.Container.transform.localPosition;
        localPos.x = pos + _chanceGroup.Size / 2;
        pos += _chanceGroup.Size;
        _chanceGroup.Container.transform.localPosition = localPos;
        
        localPos = _guaranteedGroup.Container.transform.localPosition;
        localPos.x = pos + _spacing + _guaranteedGroup.Size / 2;
        _guaranteedGroup.Container.transform.localPosition = localPos;
    }

    /// <summary>
    /// One row of reward slots. A fixed pool of children is reused, and items beyond
    /// Children.Length are not shown.
    /// </summary>
    [Serializable]
    private class RewardGroup
    {
        public GameObject Container;
        public RewardContainer[] Children;
        public GameObject bannerContainer;
        public UILabel bannerLabel;

        public int Size { get; private set; }

        /// <summary>
        /// Shows the first items.Count children, sums their widths into Size and hides the rest.
        /// Then it centres the shown children. With two widths of 80, Size is 160, and their
        /// centres fall at -40 and 40.
        /// </summary>
        public void SetData(List<MysteryBoxShopBundle.RewardsPopupItem> items)
        {
            Size = 0;
            var count = 0;

            for (var x = 0; x < Children.Length; ++x)
            {
                var child = Children[x];

                if (x < items.Count)
                {
                    Size += child.Container.width;
                    ++count;
                    child.Container.cachedGameObject.SetActive(true);
                    child.Name.text = Strings.Get(items[x].NameId);
                    child.Icon.spriteName = items[x].IconName;
                }
                else
                {
                    child.Container.cachedGameObject.SetActive(false);
                }
            }

            // An empty list leaves Size at zero and hides the banner.
            if(count > 0)
            {
                var pos = Size / -2;

                for (var x = 0; x < count; ++x)
                {
                    var child = Children[x];
                    var localPos = child.Container.cachedTransform.localPosition;
                    localPos.x = pos + child.Container.width / 2;
                    child.Container.cachedTransform.localPosition = localPos;

                    pos += child.Container.width;
                }

                bannerContainer.SetActive(true);
            }
            else
            {
                bannerContainer.SetActive(false);
            }
        }
    }

    [Serializable]
    private class RewardContainer
    {
        public UIWidget Container;
        public UISprite Icon;
        public UILabel Name;
    }
}
