using System;
using UnityEngine;

/// <summary>
/// A reward as a mystery box shows it: each kind of reward has its own prefab that fills itself in
/// OnShow, and may place its parts by mode.
/// </summary>
public class MysteryBoxItem : MonoBehaviour
{
    public enum Mode
    {
        Default,
        LevelUp
    }

    /// <summary>
    /// The reward with the sounds played when it moves in and when it opens.
    /// </summary>
    public class Wrapper
    {
        public RewardItem rewardItem;
        public AudioClipData moveToSounds;
        public AudioClipData openSounds;
    }

    [SerializeField] protected GameObject holder;

    public Transform mtrans
    {
        get { return transform; }
    }

    /// <summary>
    /// The callback runs once the reward is shown.
    /// </summary>
    public void Show(Wrapper item, Action callback)
    {
        OnShow(item, callback);
    }

    protected virtual void OnShow(Wrapper item, Action callback)
    {
        callback.SafeInvoke();
    }

    /// <summary>
    /// Puts a copy of the Resources prefab under the holder and gives it to the callback.
    /// </summary>
    protected void SpawnInstance(string resourceName, Action<GameObject> callback)
    {
        GameObject instance = holder.AddChild(Resources.Load<GameObject>(resourceName));
        instance.SetLayerRecursively(holder.layer);
        callback.SafeInvoke(instance);
    }

    public virtual void SetMode(Mode mode, Action callback = null)
    {
        callback.SafeInvoke();
    }
}
