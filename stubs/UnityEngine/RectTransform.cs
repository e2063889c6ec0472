// Stand-in for UnityEngine.RectTransform (Unity engine): a Transform with the uGUI layout fields.
// anchoredPosition is the local position's x and y; rect is the size around the pivot.
namespace UnityEngine {
    public sealed class RectTransform : Transform {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        internal void CopyRect(RectTransform from) {
            anchorMin = from.anchorMin; anchorMax = from.anchorMax; pivot = from.pivot; sizeDelta = from.sizeDelta;
        }
    }
}
