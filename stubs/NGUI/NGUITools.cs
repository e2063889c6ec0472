// Stand-in for NGUI's NGUITools and BetterList<T> (NGUI, the UI kit). NGUITools: AddChild (a blank
// child, a copy of a prefab named after it, or a child carrying a new component) placed at the
// parent's origin on the parent's layer; the camera that draws a layer; ImmediatelyCreateDrawCalls,
// which only brings the anchors under the object up to date (nothing is drawn). BetterList: NGUI's
// list (buffer and size).
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class NGUITools {
    public static GameObject AddChild(this GameObject parent) { return Attach(parent, new GameObject()); }

    public static GameObject AddChild(this GameObject parent, GameObject prefab) {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        return Attach(parent, go);
    }

    public static T AddChild<T>(this GameObject parent) where T : Component {
        GameObject go = AddChild(parent);
        string name = typeof(T).ToString();
        go.name = name.StartsWith("UI") ? name.Substring(2) : name.StartsWith("UnityEngine.") ? name.Substring(12) : name;
        return go.AddComponent<T>();
    }

    static GameObject Attach(GameObject parent, GameObject go) {
        if (parent == null) return go;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static Camera FindCameraForLayer(int layer) {
        foreach (Camera cam in Object.FindObjectsOfType<Camera>()) if ((cam.cullingMask & (1 << layer)) != 0) return cam;
        return null;
    }

    public static void ImmediatelyCreateDrawCalls(GameObject root) {
        foreach (UIRect r in root.GetComponentsInChildren<UIRect>()) r.UpdateAnchors();
    }
}

public class BetterList<T> {
    public T[] buffer;
    public int size;

    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    public IEnumerator<T> GetEnumerator() {
        for (int i = 0; i < size; i++) yield return buffer[i];
    }
}
