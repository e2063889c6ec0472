// Stand-in for UnityEngine.GameObject (Unity engine): a named holder of components in the Transform
// hierarchy; SetActive runs Awake/OnEnable/OnDisable through the headless engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine {
    /// <summary>
    /// Components are kept in order with the Transform first (a RectTransform when any requested
    /// type is one); lookups skip destroyed components, and SetActive goes through the engine,
    /// which sends Awake, OnEnable and OnDisable.
    /// </summary>
    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool isPlaceholder;
        internal bool dontDestroyOnLoad;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components) {
            this.name = name;
            isAsset = Engine.creatingAssets;
            Engine.Register(this);
            _transform = (Transform)Engine.AddComponent(this, components != null && components.Any(t => typeof(RectTransform).IsAssignableFrom(t)) ? typeof(RectTransform) : typeof(Transform));
            if (components != null) foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return _transform; } internal set { _transform = value; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any number is kept as the layer; Unity logs an error for one outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag and CompareTag only compares it; Unity logs an error for a
        /// tag not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy {
            get { return activeSelfValue && (_transform == null || _transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (activeSelfValue == value) return;
            Engine.ChangeActive(this, () => activeSelfValue = value);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => c && c is T).Cast<T>().ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return ComponentsInChildren(type, includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type) { return ComponentsInParent(type, false).FirstOrDefault(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return ComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }

        internal IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (Component c in components.ToArray()) if (c && type.IsInstanceOfType(c)) yield return c;
            for (int i = 0; i < _transform.childCount; i++)
                foreach (Component c in _transform.GetChild(i).gameObject.ComponentsInChildren(type, includeInactive)) yield return c;
        }

        IEnumerable<Component> ComponentsInParent(Type type, bool includeInactive) {
            for (Transform t = _transform; t != null; t = t.parent) {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToArray()) if (c && type.IsInstanceOfType(c)) yield return c;
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
