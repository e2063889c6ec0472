// Stand-in for UnityEngine.EventSystems.BaseEventData, PointerEventData and RaycastResult (Unity UI):
// the data of one pointer that the handlers get; the event cameras come from the raycaster (its
// canvas's camera) of the object under the pointer at press and now.
namespace UnityEngine.EventSystems {
    public class BaseEventData {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData {
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public Camera pressEventCamera { get { return EventCamera(pointerPressRaycast.module); } }

        static Camera EventCamera(BaseRaycaster module) { return module == null ? null : module.eventCamera; }
    }

    public struct RaycastResult {
        public GameObject gameObject { get; set; }
        public BaseRaycaster module;
    }
}
