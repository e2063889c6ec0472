// Stand-in for the touch screen (part of the Player): a press, a drag and a release on named objects,
// delivered as the UI kits receive them: NGUI's OnPress/OnClick/OnDrag/OnDrop messages.
using UnityEngine;

namespace Player {
    static class Touch {
        internal static void Press(GameObject go) {
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }

        internal static void DragTo(GameObject dragged, GameObject over) {
            dragged.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
            dragged.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
            over.SendMessage("OnDragOver", dragged, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Release(GameObject pressed, GameObject over, bool click) {
            if (!click) {
                over.SendMessage("OnDrop", pressed, SendMessageOptions.DontRequireReceiver);
                pressed.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
            }
            pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (click) pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
