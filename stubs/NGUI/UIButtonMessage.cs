// Stand-in for NGUI's UIButtonMessage (NGUI, the UI kit): a button wired in a prefab to call a
// method by name. On a tap's OnClick it sends functionName to target (its own object when none is
// set), with the button's object as the argument. The asset table sets both fields, as the prefab would.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
    GameObject target;
    string functionName;

    void OnClick() {
        if (!string.IsNullOrEmpty(functionName)) (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
