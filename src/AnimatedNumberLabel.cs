/*
 * Shows an integer on a UILabel and can animate it from one value to another through the Delay
 * extension. Only one animation is kept at a time: each new call invokes the old stopper with
 * false and then stores the new one.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class AnimatedNumberLabel : MonoBehaviour
{
    [SerializeField]
    float duration;
    [SerializeField]
    float clampDurationAt = 1f;
    [NonSerialized]
    [HideInInspector]
    public UILabel label;

    Action<bool> CoroutineStopper;

    public int Value { get; private set; }

    void Awake()
    {
        label = gameObject.GetComponent<UILabel>();
    }

    void SetValue(int value)
    {
        label = label ?? gameObject.GetComponent<UILabel>();
        Value = value;
        label.text = string.Empty+ value;
    }

    public void SetLabel(int value)
    {
        CoroutineStopper.SafeInvoke(false);
        SetValue(value);
    }

    public Action<bool> SetLabelAnimated(int from, int to, Action callback = null, Action<float> progressAction = null, float durationT = 0)
    {
        var d = durationT > 0f ? durationT : duration;
        CoroutineStopper.SafeInvoke(false);
        // Duration scales with the size of the change. With clampDurationAt 100 and duration 2,
        // going from 0 to 40 gives 0.4 × 2 = 0.8, and any change of 100 or more gives the full 2.
        // A clampDurationAt of 0 always uses the full duration.
        CoroutineStopper = this.Delay((clampDurationAt != 0f ? Mathf.Clamp01(Mathf.Abs((to - from) / clampDurationAt)) : 1f) * d, () =>
            {
                SetValue(to);
                callback.SafeInvoke();
            }, (f) =>
            {
                SetValue((int)(Mathf.Lerp(from, to, f)));
                progressAction.SafeInvoke(f);
            });
        
        return CoroutineStopper;
    }

    public Action<bool> SetLabelAnimated(int to, Action callback = null, Action<float> progressAction = null)
    {
        return SetLabelAnimated(this.Value, to, callback, progressAction);
    }
}
