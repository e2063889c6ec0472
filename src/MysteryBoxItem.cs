using System;
using UnityEngine;

/// <summary>
/// A reward as the menus show it (level badge, next level's rewards, celebrations), loaded from
/// the reward's prefab under mysteryboxRewards: the label shows the reward's title with its amount,
/// and a kind with its own look (unit, icon, box, trophy) shows it in OnShow. Show's callback runs
/// once the item shows the reward.
/// </summary>
public class MysteryBoxItem : MonoBehaviour
{
    /// <summary>
    /// Where the item is shown; a kind may lay itself out per mode (SkillMysteryBoxItem's holders
    /// are indexed by it).
    /// </summary>
    public enum Mode
    {
        Celebration,
        LevelUp
    }

    /// <summary>
    /// A reward with the sounds of its animation: moveToSounds as it comes in, openSounds as it
    /// opens.
    /// </summary>
    public class Wrapper
    {
        public RewardItem rewardItem;
        public AudioClipData moveToSounds;
        public AudioClipData openSounds;
    }

    [SerializeField]
    protected GameObject holder;

    [SerializeField]
    private UILabel label;

    public Transform mtrans { get { return transform; } }

    public Mode mode { get; private set; }

    public void Show(Wrapper item, Action callback)
    {
        if (item.rewardItem != null)
        {
            label.text = string.Format(item.rewardItem.RewardTitle, item.rewardItem.GetAmountAsString());
        }
        OnShow(item, callback);
    }

    protected virtual void OnShow(Wrapper item, Action callback)
    {
        callback.SafeInvoke();
    }

    public virtual void SetMode(Mode mode, Action callback = null)
    {
        this.mode = mode;
        callback.SafeInvoke();
    }

    /// <summary>
    /// Puts a copy of the Resources prefab under holder, on holder's layer, in place of the one
    /// spawned before.
    /// </summary>
    protected void SpawnInstance(string resourceName, Action<GameObject> callback)
    {
        foreach (Transform child in holder.transform)
        {
            Destroy(child.gameObject);
        }
        GameObject instance = NGUITools.AddChild(holder, Resources.Load<GameObject>(resourceName));
        instance.SetLayerRecursively(holder.layer);
        callback.SafeInvoke(instance);
    }
}
