// Stand-in for NGUI's UIRect (NGUI, the UI kit): the base of widgets and panels: alpha, the four side
// anchors with their update mode (OnEnable, OnStart or every Update), the cached object and transform,
// the root and the camera that draws the layer. Anchoring is plain: a side follows its target's side
// (a widget's or panel's rectangle, else the target's position) at `relative` plus `absolute` units.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
    [Serializable]
    public class AnchorPoint {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }
    public abstract float alpha { get; set; }
    public UIRoot root { get { return GetComponentInParent<UIRoot>(); } }
    public Camera anchorCamera { get { return NGUITools.FindCameraForLayer(gameObject.layer); } }
    public bool isAnchored { get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; } }

    /// <summary>The rectangle's corners in its own space: bottom-left, top-left, top-right, bottom-right.</summary>
    internal abstract Vector3[] localCorners { get; }
    /// <summary>Places the rectangle on these sides, given in its parent's space.</summary>
    internal abstract void SetSides(float left, float bottom, float right, float top);

    protected virtual void OnEnable() { if (updateAnchors == AnchorUpdate.OnEnable) UpdateAnchors(); }
    protected virtual void Start() { if (updateAnchors == AnchorUpdate.OnStart) UpdateAnchors(); }
    protected virtual void Update() { if (updateAnchors == AnchorUpdate.OnUpdate) UpdateAnchors(); }

    /// <summary>Nothing is cached between updates, so there is nothing to reset.</summary>
    public void ResetAnchors() { }

    public void ResetAndUpdateAnchors(bool includeChildren = false) {
        ResetAnchors();
        UpdateAnchors();
        if (includeChildren)
            foreach (UIRect r in GetComponentsInChildren<UIRect>()) if (r != this) r.UpdateAnchors();
    }

    public void UpdateAnchors() {
        if (!isAnchored) return;
        Transform parent = transform.parent;
        Vector3[] c = localCorners;
        Vector3 bl = ToParent(parent, transform.TransformPoint(c[0])), tr = ToParent(parent, transform.TransformPoint(c[2]));
        SetSides(Side(leftAnchor, parent, true, bl.x), Side(bottomAnchor, parent, false, bl.y),
            Side(rightAnchor, parent, true, tr.x), Side(topAnchor, parent, false, tr.y));
    }

    static float Side(AnchorPoint a, Transform parent, bool horizontal, float current) {
        if (!a.target) return current;
        UIRect rect = a.target.GetComponent<UIRect>();
        Vector3 lo = ToParent(parent, a.target.position), hi = lo;
        if (rect != null) {
            Vector3[] c = rect.localCorners;
            lo = ToParent(parent, a.target.TransformPoint(c[0]));
            hi = ToParent(parent, a.target.TransformPoint(c[2]));
        }
        float from = horizontal ? lo.x : lo.y, to = horizontal ? hi.x : hi.y;
        return from + (to - from) * a.relative + a.absolute;
    }

    internal static Vector3 ToParent(Transform parent, Vector3 world) { return parent != null ? parent.InverseTransformPoint(world) : world; }
}
