// Stand-in for NGUI's tweens (NGUI, the UI kit), each a UITweener that sets a real value from `from`
// to `to` by the eased factor: TweenAlpha (the alpha of the object's UIRect, a widget or a panel, or
// of the first one below it), TweenScale (localScale), TweenPosition (localPosition), TweenTransform
// (position and scale towards the `to` transform, from `from` or from where it started) and
// TweenHeight (a widget's height). TweenPosition.Begin and TweenHeight.Begin start one from the current
// value; a duration of 0 jumps to the end.
using System;
using UnityEngine;

public class TweenAlpha : UITweener {
    public float from = 1f;
    public float to = 1f;

    UIRect Target { get { UIRect r = GetComponent<UIRect>(); return r != null ? r : GetComponentInChildren<UIRect>(); } }

    protected override void OnUpdate(float factor, bool isFinished) {
        UIRect r = Target;
        if (r != null) r.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenPosition : UITweener {
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenTransform : UITweener {
    // Not filled by placeholders: a blank `from` or `to` child would drag the object with it.
    [NonSerialized] public Transform from;
    [NonSerialized] public Transform to;
    bool mCached;
    Vector3 mPos, mScale;

    protected override void OnUpdate(float factor, bool isFinished) {
        if (to == null) return;
        if (!mCached) { mCached = true; mPos = transform.position; mScale = transform.localScale; }
        Vector3 pos = from != null ? from.position : mPos, scale = from != null ? from.localScale : mScale;
        transform.position = pos * (1f - factor) + to.position * factor;
        transform.localScale = scale * (1f - factor) + to.localScale * factor;
    }
}

public class TweenHeight : UITweener {
    public int from = 100;
    public int to = 100;

    protected override void OnUpdate(float factor, bool isFinished) {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.height = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }

    public static TweenHeight Begin(UIWidget widget, float duration, int height) {
        TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
        comp.from = widget.height;
        comp.to = height;
        comp.EndIfInstant();
        return comp;
    }
}
