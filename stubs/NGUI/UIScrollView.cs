// Stand-in for NGUI's UIScrollView (NGUI, the UI kit): while pressed, a drag moves it by the current
// touch's delta (UICamera.currentTouch.delta) along its movement and shifts its panel's clip offset
// back, so the content scrolls under a fixed window. No momentum or bounds.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;
    bool mPressed;

    public void Press(bool pressed) { mPressed = pressed; }

    public void Drag() {
        if (!mPressed || !enabled || !gameObject.activeInHierarchy) return;
        Vector2 d = UICamera.currentTouch.delta;
        Vector3 move = new Vector3(movement == Movement.Vertical ? 0f : d.x, movement == Movement.Horizontal ? 0f : d.y, 0f);
        transform.localPosition += move;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= new Vector2(move.x, move.y);
    }
}
