// Stand-in for the touch screen (part of the Player): a press, a drag and a release on named objects,
// delivered as each UI kit receives them: NGUI's messages (OnPress, OnClick, OnDragStart, OnDrag,
// OnDragOver, OnDrop, OnDragEnd) with UICamera's hovered object and current touch set, and uGUI's
// pointer, click and drag handlers through the event system (ExecuteEvents), with the object under
// the finger answering EventSystem raycasts; the finger is also mouse button 0 at its position.
// As in NGUI, whose UICamera raycasts only enabled colliders, an object without an enabled collider
// takes no NGUI message (a placeholder with none stands for a scene object whose collider, like the
// rest of it, is not known, and takes them); as in uGUI, a Selectable that is not interactable takes
// no pointer event.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Headless;
using UnityEngine.UI;

namespace Player {
    class Touch {
        readonly GameObject _pressed;
        readonly bool _nguiPressed;
        PointerEventData _pointer;
        Vector2 _pos;

        internal Touch(GameObject pressed) {
            _pressed = pressed;
            _pos = Screen(pressed);
            UICamera.currentTouch = new UICamera.MouseOrTouch { pos = _pos, current = pressed, pressed = pressed };
            UICamera.hoveredObject = pressed;
            Input.mousePosition = _pos;
            Input.Press(KeyCode.Mouse0);
            _nguiPressed = NguiHits(pressed);
            if (_nguiPressed) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            if (pressed && UguiTakes(pressed)) _pointer = ExecuteEvents.PointerDown(pressed);
        }

        /// <summary>Whether NGUI's UICamera would hit the object: it raycasts enabled colliders only.</summary>
        internal static bool NguiHits(GameObject go) {
            Collider[] colliders = go.GetComponents<Collider>();
            return colliders.Any(c => c.enabled) || colliders.Length == 0 && Placeholders.IsPlaceholder(go);
        }

        /// <summary>Whether uGUI gives the object pointer events: not where a Selectable is not interactable.</summary>
        internal static bool UguiTakes(GameObject go) {
            Selectable selectable = go.GetComponent<Selectable>();
            return selectable == null || selectable.IsInteractable();
        }

        static Vector2 Screen(GameObject go) {
            Camera cam = Camera.main;
            Vector3 p = cam != null ? cam.WorldToScreenPoint(go.transform.position) : go.transform.position;
            return new Vector2(p.x, p.y);
        }

        internal void DragTo(GameObject over) {
            Vector2 to = Screen(over);
            UICamera.currentTouch.delta = to == _pos ? Vector2.right : to - _pos;
            UICamera.currentTouch.pos = to;
            UICamera.currentTouch.current = over;
            UICamera.currentTouch.dragged = _pressed;
            UICamera.hoveredObject = over;
            UICamera.isDragging = true;
            Input.mousePosition = to;
            if (_nguiPressed) {
                _pressed.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
                _pressed.SendMessage("OnDrag", UICamera.currentTouch.delta, SendMessageOptions.DontRequireReceiver);
                if (over && NguiHits(over)) over.SendMessage("OnDragOver", _pressed, SendMessageOptions.DontRequireReceiver);
            }
            if (_pointer != null) ExecuteEvents.DragOver(_pointer, over);
            _pos = to;
        }

        internal void Release(GameObject over, bool click) {
            if (_nguiPressed) {
                if (!click && over && NguiHits(over)) over.SendMessage("OnDrop", _pressed, SendMessageOptions.DontRequireReceiver);
                if (!click && _pressed) _pressed.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
                if (_pressed) _pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                if (click && _pressed) _pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            if (_pointer != null) ExecuteEvents.PointerUp(_pointer, over);
            Input.Release(KeyCode.Mouse0);
            UICamera.hoveredObject = null;
            UICamera.isDragging = false;
        }
    }
}
