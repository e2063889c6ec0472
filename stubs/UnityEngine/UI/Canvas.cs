// Stand-in for UnityEngine.Canvas and UnityEngine.CanvasGroup (Unity engine, uGUI's root and group):
// plain holders of the values set. A canvas covers the screen (pixelRect); both sit on a
// RectTransform, as on UI objects.
namespace UnityEngine {
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour {
        public Camera worldCamera { get; set; }
        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1f;
    }
}
