// Stand-in for NGUI's UITweener (NGUI, the UI kit): the base of the tweens. While enabled it advances
// its factor each Update by the frame's time over its duration (unscaled time when ignoreTimeScale),
// forward or in reverse, eases it by `method` and the animation curve and applies it (OnUpdate). At
// the end it applies the end value, disables itself and runs its onFinished delegates once, with
// `current` set to it, then sends callWhenFinished to eventReceiver (NGUI's older way, which a prefab
// may wire; here the asset table sets the two). Begin<T> reuses the object's tween of group 0 or adds one.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public static UITweener current;

    public Method method = Method.Linear;
    public AnimationCurve animationCurve = DefaultCurve();
    public bool ignoreTimeScale = true;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    GameObject eventReceiver;
    string callWhenFinished;
    float mFactor;
    bool mReverse;
    List<EventDelegate> mTemp;

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    static AnimationCurve DefaultCurve() { return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f)); }

    protected virtual void Update() {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor += (duration > 0f ? delta / duration : 1000f) * (mReverse ? -1f : 1f);
        if (duration > 0f && mFactor >= 0f && mFactor <= 1f) { Sample(mFactor, false); return; }
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor, true);
        enabled = false;
        if (current == this) return;
        UITweener before = current;
        current = this;
        mTemp = onFinished;
        onFinished = new List<EventDelegate>();
        EventDelegate.Execute(mTemp);
        foreach (EventDelegate ed in mTemp) if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed);
        mTemp = null;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        current = before;
    }

    public void Sample(float factor, bool isFinished = false) {
        float val = Mathf.Clamp01(factor);
        switch (method) {
            case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
            case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
            case Method.EaseInOut: val -= Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
            case Method.BounceIn: val = 1f - Bounce(1f - val); break;
            case Method.BounceOut: val = Bounce(val); break;
        }
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    static float Bounce(float v) {
        if (v < 0.363636f) return 7.5685f * v * v;
        if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
        if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
        v -= 0.9545454f;
        return 7.5625f * v * v + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward) {
        mReverse = !forward;
        enabled = true;
        Update();
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void ResetToBeginning() {
        mFactor = mReverse ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, new EventDelegate(del)); }
    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

    public void RemoveOnFinished(EventDelegate del) {
        onFinished?.Remove(del);
        mTemp?.Remove(del);
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener {
        T comp = null;
        foreach (T t in go.GetComponents<T>()) if (t.tweenGroup == 0) { comp = t; break; }
        if (comp == null) comp = go.AddComponent<T>();
        comp.mFactor = 0f;
        comp.mReverse = false;
        comp.duration = duration;
        comp.animationCurve = DefaultCurve();
        comp.onFinished.Clear();
        comp.mTemp?.Clear();
        comp.enabled = true;
        return comp;
    }

    protected void EndIfInstant() {
        if (duration > 0f) return;
        Sample(1f, true);
        enabled = false;
    }
}
