/*
 * Fills a mystery box slot with skill rewards and places their icon frames for the current display
 * mode. OnShow loads assets and, for a SkillRewardItem, pairs each frame icon with a skill entry
 * up to the shorter of the two lists. It fetches icons filtered by the selected titan's data and
 * each item's icon type, and sets the labels to localized names. SetMode reparents frames under
 * the holder group for the mode and shows labels only in LevelUp mode.
 */
using System;
using System.Collections.Generic;
using static UIMappings;
using UnityEngine;

public class SkillMysteryBoxItem : MysteryBoxItem
{
    [Serializable]
    public class FrameIcon
    {
        [SerializeField]
        public GameObject frame;

        [SerializeField]
        public UI2DSprite sprite;
    }

    [Serializable]
    public class Holder
    {
        [SerializeField]
        public List<GameObject> holders;
    }

    [SerializeField]
    private List<FrameIcon> Frameicons;

    [SerializeField]
    private List<Holder> holders;

	[SerializeField]
	private List<UILabel> labels;

    protected override void OnShow (Wrapper item, Action callback)
    {

        // The titan data is read once before the asset load and captured by the callbacks.
        TitanData data = GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData;

        KAssetManager.GetAssets(
            delegate(KAssetManager manager) {

                if (item.rewardItem is SkillRewardItem)
                {

                    for (int i = 0; i < Frameicons.Count && i < (item.rewardItem as SkillRewardItem).items.Count; i++)
                    {

                        SkillPointData itemData = (item.rewardItem as SkillRewardItem).items[i];
                        FrameIcon icon = Frameicons[i];

                        // itemData and icon are declared inside the loop, so each asynchronous
                        // icon callback writes to its own frame.
                        manager.GetFilteredIcon(new KAssetManager.IconFilter()
                                          {
                            titanData = data,
                            iconType = itemData.iconType
                        },
                    delegate(UIAbstractOrbIconController icons) {

                            icon.sprite.sprite2D = icons.GetSprite(itemData.spriteIndex);
                        });

						labels[i].text = itemData.localizedName;
                    }


                }

            }, callback);
    }

    public override void SetMode (Mode mode, Action callback = null)
    {
        base.SetMode(mode, callback);

        for (int i = 0; i < Frameicons.Count; i++)
        {

            // Holder groups are indexed by the mode's integer value, so the list needs an entry
            // for every mode used; frames whose holder is null keep their parent but are still
            // reset.
            if (Frameicons[i].frame != null)
            {
                // Parent
                if (holders[(int)mode] != null && holders[(int)mode].holders[i] != null)
                    Frameicons[i].frame.transform.parent = holders[(int)mode].holders[i].transform;

                // Transform
                Frameicons[i].frame.transform.localPosition = Vector3.zero;
                Frameicons[i].frame.transform.localRotation = Quaternion.identity;
                // Fixed scale applied to every frame after reparenting.
                Frameicons[i].frame.transform.localScale = new Vector3(0.36f, 0.36f, 0.36f);


            }

			// Labels are enabled only in LevelUp mode and disabled in every other mode.
			if(labels [i] != null)
				labels [i].enabled = mode == Mode.LevelUp;
        }
    }
}
