// Stand-in for NGUI's UIEventListener and UICamera's touch state (NGUI, the UI kit). UIEventListener:
// added to an object by Get(go), it turns the NGUI messages the object receives (OnClick, OnPress,
// OnDrag, OnDragEnd) into calls of its delegates. UICamera: the touch being handled (currentTouch:
// pos, delta, current, pressed, dragged), the hovered object and whether a drag is going on; the
// Player sets them before each message.
using UnityEngine;

public class UIEventListener : MonoBehaviour {
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDragEnd;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { onClick?.Invoke(gameObject); }
    void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { onDrag?.Invoke(gameObject, delta); }
    void OnDragEnd() { onDragEnd?.Invoke(gameObject); }

    public static UIEventListener Get(GameObject go) {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public class UICamera : MonoBehaviour {
    public class MouseOrTouch {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    public static bool isDragging;
}
