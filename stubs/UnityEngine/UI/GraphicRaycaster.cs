// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity UI): the raycaster of a canvas; its event camera
// is the canvas's camera (none for a screen overlay). EventSystem.RaycastAll answers for it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster {
        public override Camera eventCamera { get { Canvas canvas = GetComponent<Canvas>(); return canvas == null ? null : canvas.worldCamera; } }
    }
}
