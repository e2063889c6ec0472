// Stand-in for NGUI's UIWidget and UIDrawCall's render callback (NGUI, the UI kit): a rectangle of
// width x height around its pivot, with depth, colour and alpha, a material, the panel it belongs to,
// and the fill/render callbacks. Nothing is drawn, so no geometry is filled and the callbacks are only
// kept; MakePixelPerfect snaps the position to whole units, as there is no art to take a size from.
using UnityEngine;

public class UIWidget : UIRect {
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols);

    public OnPostFillCallback onPostFill;
    public UIDrawCall.OnRenderCallback onRender;

    Color mColor = Color.white;
    Pivot mPivot = Pivot.Center;
    int mWidth = 100, mHeight = 100, mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public virtual Material material { get; set; }
    public UIPanel panel { get; private set; }

    /// <summary>Where the pivot sits in the rectangle: (0,0) bottom-left, (1,1) top-right.</summary>
    Vector2 pivotOffset { get { int i = (int)mPivot; return new Vector2(i % 3 * 0.5f, 1f - i / 3 * 0.5f); } }

    internal override Vector3[] localCorners {
        get {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    internal override void SetSides(float left, float bottom, float right, float top) {
        Vector2 po = pivotOffset;
        transform.localPosition = new Vector3(left + (right - left) * po.x, bottom + (top - bottom) * po.y, transform.localPosition.z);
        mWidth = Mathf.RoundToInt(right - left);
        mHeight = Mathf.RoundToInt(top - bottom);
    }

    public virtual void MakePixelPerfect() {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }

    /// <summary>Would rebuild the geometry; nothing is drawn here.</summary>
    public virtual void MarkAsChanged() { }

    public UIPanel CreatePanel() {
        if (panel == null && gameObject.activeInHierarchy) panel = GetComponentInParent<UIPanel>();
        return panel;
    }

    public void RemoveFromPanel() { panel = null; }
}

public class UIDrawCall : MonoBehaviour {
    public delegate void OnRenderCallback(Material mat);
}
