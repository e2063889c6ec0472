using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIModulesShared
{
    /// <summary>
    /// Shows won rewards one after another over the screen: each reward's item comes in with its
    /// sound under its title and amount, and a tap moves on to the next; after the last, onDone runs
    /// (the caller hides the module).
    /// </summary>
    public class MysteryBoxCelebration : UIController.GlobalModuleManager.GlobalUIModule
    {
        [SerializeField]
        private UILabel _titleLabel;

        [SerializeField]
        private UILabel _rewardLabel;

        [SerializeField]
        private UILabel _tapLabel;

        [SerializeField]
        private GameObject _itemHolder;

        [SerializeField]
        private GameObject _tapArea;

        private List<RewardItem> _rewards = new List<RewardItem>();
        private int _index;
        private Action _onDone;
        private GameObject _item;

        public override void Init()
        {
            UIEventListener.Get(_tapArea).onClick += go => Next();
        }

        /// <summary>
        /// levelUp titles the rewards as unlocked by a new level, else as earned.
        /// </summary>
        public void Show(Action onDone, List<RewardItem> rewards, bool levelUp)
        {
            base.Show(null);
            _onDone = onDone;
            _rewards = rewards;
            _index = -1;
            _titleLabel.text = Strings.Get(levelUp ? StringID.CELEBRATION_PRIZE_YOU_HAVE_UNLOCKED : StringID.CELEBRATION_PRIZE_YOU_HAVE_EARNED);
            _tapLabel.text = Strings.Get(StringID.CELEBRATION_TAP_TO_CONTINUE);
            Next();
        }

        private void Next()
        {
            if (_item != null)
            {
                Destroy(_item);
            }
            if (++_index >= _rewards.Count)
            {
                _onDone.SafeInvoke();
                return;
            }

            RewardItem reward = _rewards[_index];
            int index = _index;
            _rewardLabel.text = string.Format(reward.RewardTitle, reward.GetAmountAsString());
            UIMappings.KAssetManager.GetAssets(manager => manager.GetRewardModelResource(reward, prefab =>
            {
                // A tap may have moved on while the prefab loaded.
                if (index != _index)
                {
                    return;
                }
                _item = NGUITools.AddChild(_itemHolder, prefab.gameObject);
                _item.SetLayerRecursively(_itemHolder.layer);
                MysteryBoxItem.Wrapper wrapper = UIMappings.GetRewardItemWrapper(reward);
                if (wrapper.moveToSounds != null)
                {
                    wrapper.moveToSounds.Play();
                }
                _item.GetComponent<MysteryBoxItem>().Show(wrapper, null);
            }));
        }
    }
}
