// Stand-in for UnityEngine.EventSystems.ExecuteEvents (Unity UI): sends an event to the enabled
// handlers on an object or up its hierarchy. Its headless part (no Unity counterpart) plays the input
// module for the Player: PointerDown, DragOver, PointerUp and Tap deliver a tap or a drag on named
// objects, in the order Unity's input module does.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public static class ExecuteEvents {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);

        static List<T> Handlers<T>(GameObject target) where T : IEventSystemHandler {
            List<T> list = new List<T>();
            if (target == null || !target.activeInHierarchy) return list;
            foreach (Component c in target.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) list.Add(h);
            return list;
        }

        /// <summary>Runs the event on every enabled handler of the object; true if there was one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers) {
                try { functor(h, eventData); } catch (Exception ex) { Debug.LogException(ex); }
            }
            return handlers.Count > 0;
        }

        /// <summary>Runs the event on the first object from root upwards that handles it, and returns that object.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
            GameObject handler = GetEventHandler<T>(root);
            if (handler != null) Execute(handler, eventData, callbackFunction);
            return handler;
        }

        /// <summary>The first object from root upwards with an enabled handler of T.</summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        // ---- headless input: a tap is PointerDown + PointerUp on the same object (Tap); a drag is
        // PointerDown on the dragged object, DragOver the target (any number of times, frames may run
        // between the calls), PointerUp over the target. ----

        /// <summary>The finger goes down on the object: enter, then down to the first handler up its
        /// hierarchy (else the click handler becomes the pressed object); finds the object to drag.</summary>
        public static PointerEventData PointerDown(GameObject target) {
            if (EventSystem.current == null) new GameObject("EventSystem").AddComponent<EventSystem>();
            PointerEventData data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
            MoveTo(data, target);
            data.pressPosition = data.position;
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            data.eligibleForClick = true;
            data.pointerPress = ExecuteHierarchy(target, data, pointerDownHandler) ?? GetEventHandler<IPointerClickHandler>(target);
            data.pointerDrag = GetEventHandler<IDragHandler>(target);
            return data;
        }

        /// <summary>The finger moves over the object: the drag begins on the first move; a pressed
        /// object that is not the dragged one gets its up and no click; then the drag event.</summary>
        public static void DragOver(PointerEventData data, GameObject over) {
            MoveTo(data, over);
            if (data.pointerDrag == null) return;
            if (!data.dragging) {
                Execute(data.pointerDrag, data, beginDragHandler);
                data.dragging = true;
            }
            if (data.pointerPress != data.pointerDrag) {
                Execute(data.pointerPress, data, pointerUpHandler);
                data.eligibleForClick = false;
                data.pointerPress = null;
            }
            Execute(data.pointerDrag, data, dragHandler);
        }

        /// <summary>The finger lifts over the object: up to the pressed object, a click if the click
        /// handler under the finger is the pressed object, the end of the drag; then no object is under the pointer.</summary>
        public static void PointerUp(PointerEventData data, GameObject over) {
            MoveTo(data, over);
            Execute(data.pointerPress, data, pointerUpHandler);
            if (data.eligibleForClick && data.pointerPress != null && data.pointerPress == GetEventHandler<IPointerClickHandler>(over)) {
                Execute(data.pointerPress, data, pointerClickHandler);
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            if (data.pointerDrag != null && data.dragging) Execute(data.pointerDrag, data, endDragHandler);
            data.dragging = false;
            data.pointerDrag = null;
            EventSystem.pointerTarget = null;
        }

        // The pointer goes to the object's screen point (through its root canvas's camera): it becomes
        // the object under the pointer and gets enter, with the parents it was not already over.
        static void MoveTo(PointerEventData data, GameObject go) {
            EventSystem.pointerTarget = go;
            Canvas[] canvases = go.GetComponentsInParent<Canvas>();
            Vector2 screen = RectTransformUtility.WorldToScreenPoint(canvases.Length == 0 ? null : canvases[canvases.Length - 1].worldCamera, go.transform.position);
            data.position = screen;
            Input.mousePosition = screen;
            List<RaycastResult> hits = new List<RaycastResult>();
            if (EventSystem.current != null) EventSystem.current.RaycastAll(data, hits);
            data.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : new RaycastResult();
            if (go == data.pointerEnter) return;
            for (Transform t = go.transform; t != null && (data.pointerEnter == null || !data.pointerEnter.transform.IsChildOf(t)); t = t.parent)
                Execute(t.gameObject, data, pointerEnterHandler);
            data.pointerEnter = go;
        }
    }
}
