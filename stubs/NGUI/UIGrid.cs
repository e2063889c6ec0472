// Stand-in for NGUI's UIGrid and EnvelopContent (NGUI, the UI kit). UIGrid: lays its children out in
// cells (cellWidth x cellHeight, maxPerLine a line, 0 for one line) from the top left, in sibling order,
// on Start or the first Update after being enabled, then disables itself. EnvelopContent: sizes its
// widget (or panel) to the widgets under targetRoot plus padding.
using System;
using UnityEngine;

public class UIGrid : UIWidgetContainer {
    public enum Arrangement { Horizontal }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;

    void Start() { Reposition(); enabled = false; }
    void Update() { Reposition(); enabled = false; }

    public void Reposition() {
        int x = 0, y = 0;
        foreach (Transform t in transform) {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (maxPerLine > 0 && ++x >= maxPerLine) { x = 0; y++; }
            else if (maxPerLine <= 0) x++;
        }
    }
}

public class EnvelopContent : MonoBehaviour {
    // Not filled by placeholders: a blank child would hold no widgets to envelop.
    [NonSerialized] public Transform targetRoot;
    public int padLeft, padRight, padBottom, padTop;

    void Start() { Execute(); }

    public void Execute() {
        UIRect own = GetComponent<UIRect>();
        if (targetRoot == null || own == null) return;
        float l = float.MaxValue, b = float.MaxValue, r = float.MinValue, t = float.MinValue;
        foreach (UIWidget w in targetRoot.GetComponentsInChildren<UIWidget>()) {
            if (w == own) continue;
            foreach (Vector3 c in w.localCorners) {
                Vector3 p = UIRect.ToParent(transform.parent, w.transform.TransformPoint(c));
                l = Mathf.Min(l, p.x); b = Mathf.Min(b, p.y); r = Mathf.Max(r, p.x); t = Mathf.Max(t, p.y);
            }
        }
        if (l <= r) own.SetSides(l - padLeft, b - padBottom, r + padRight, t + padTop);
    }
}
