// Stand-in for UnityEngine.EventSystems.EventSystem and BaseRaycaster (Unity UI). Nothing is drawn,
// so no raycast is cast: the Player names the object under the finger in `pointerTarget` (headless
// addition), and RaycastAll answers it and its parents, nearest first.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public class EventSystem : UIBehaviour {
        static readonly List<EventSystem> _systems = new List<EventSystem>();

        /// <summary>The enabled event system (the one enabled last).</summary>
        public static EventSystem current { get { return _systems.Count > 0 ? _systems[_systems.Count - 1] : null; } }

        /// <summary>Headless: the object under the pointer, set by the Player (ExecuteEvents.PointerDown,
        /// DragOver and PointerUp set it too); null when the finger is off the screen.</summary>
        public static GameObject pointerTarget { get; set; }

        protected override void OnEnable() { _systems.Remove(this); _systems.Add(this); }
        protected override void OnDisable() { _systems.Remove(this); }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
            raycastResults.Clear();
            GameObject target = pointerTarget;
            if (target == null || !target.activeInHierarchy) return;
            for (Transform t = target.transform; t != null; t = t.parent)
                raycastResults.Add(new RaycastResult { gameObject = t.gameObject, module = t.GetComponentInParent<BaseRaycaster>() });
        }
    }

    public abstract class BaseRaycaster : UIBehaviour {
        public abstract Camera eventCamera { get; }
    }
}
