// Stand-in for NGUI's UIPanel and UIRoot (NGUI, the UI kit). UIPanel: alpha, depth and the clipping
// rectangle (baseClipRegion: centre x, y and size; clipOffset); without a clip size its view is the
// screen. Anchoring a panel sets its clip rectangle. UIRoot: the scaling settings, kept as set (the
// root's transform is not rescaled).
using UnityEngine;

public class UIPanel : UIRect {
    float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get; set; }
    public Vector4 baseClipRegion { get; set; }
    public Vector2 clipOffset { get; set; }
    public float width { get { return baseClipRegion.z > 0f ? baseClipRegion.z : Screen.width; } }
    public float height { get { return baseClipRegion.w > 0f ? baseClipRegion.w : Screen.height; } }

    internal override Vector3[] localCorners {
        get {
            float x0 = baseClipRegion.x + clipOffset.x - width * 0.5f, y0 = baseClipRegion.y + clipOffset.y - height * 0.5f;
            float x1 = x0 + width, y1 = y0 + height;
            return new[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    internal override void SetSides(float left, float bottom, float right, float top) {
        Vector3 p = transform.localPosition;
        baseClipRegion = new Vector4((left + right) * 0.5f - p.x - clipOffset.x, (bottom + top) * 0.5f - p.y - clipOffset.y, right - left, top - bottom);
    }
}

public class UIRoot : MonoBehaviour {
    public enum Scaling { Flexible, Constrained }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualHeight = 720;
}
