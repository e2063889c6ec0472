// Part of the headless engine stand-in (no Unity counterpart): stands in for the wiring that scene
// and prefab files would give. When a component is added, each serialized field still null gets a
// placeholder, to a depth of 3 (shared/DESIGN.md): an engine or UI-kit component a child object
// named after the field; a GameObject a blank child; a Transform the child's transform; art a blank
// asset; arrays and lists empty; a [Serializable] plain class a new instance; strings empty. A field
// of the game's own component type gets one only with [SerializeField] or where the asset table names it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Headless {
    public static class Placeholders {
        public const int MaxDepth = 3;
        static int _depth;
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        public static readonly Assembly StubsAssembly = typeof(Object).Assembly;

        internal static bool IsSerialized(FieldInfo f) {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>The serialized fields of a type, bases included, down to the engine's own bases.</summary>
        internal static FieldInfo[] SerializedFields(Type type) {
            if (_fields.TryGetValue(type, out FieldInfo[] result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(IsSerialized));
            return _fields[type] = list.ToArray();
        }

        internal static void Fill(Component c) {
            if (_depth >= MaxDepth || c is Transform) return;
            _depth++;
            try { FillFields(c, c, c.gameObject); } finally { _depth--; }
        }

        static bool IsPlainSerializable(Type t) {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t != typeof(string) && !typeof(IEnumerable).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static void FillFields(object target, Component owner, GameObject go) {
            foreach (FieldInfo f in SerializedFields(target.GetType())) {
                object value = f.GetValue(target);
                if (value != null) {
                    if (IsPlainSerializable(value.GetType()) && _depth < MaxDepth) {
                        _depth++;
                        try { FillFields(value, owner, go); } finally { _depth--; }
                    }
                    continue;
                }
                Object provided = target == owner ? Engine.FieldProvider?.Invoke(owner, f) : null;
                if (provided != null) { f.SetValue(target, provided); continue; }
                object made = Make(f, go, owner);
                if (made != null) f.SetValue(target, made);
            }
        }

        static object Make(FieldInfo f, GameObject go, Component owner) {
            Type ft = f.FieldType;
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft == typeof(GameObject)) return Child(go, f.Name, false).gameObject;
            if (ft == typeof(Transform) || ft == typeof(RectTransform)) return Child(go, f.Name, ft == typeof(RectTransform));
            if (typeof(Component).IsAssignableFrom(ft)) {
                if (ft.IsAbstract || !(ft.Assembly == StubsAssembly || f.IsDefined(typeof(SerializeField), true))) return null;
                GameObject child = Child(go, f.Name, false).gameObject;
                return child.GetComponent(ft) ?? child.AddComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft)) {
                if (ft.IsAbstract || ft.Assembly != StubsAssembly) return null;
                Object asset = (Object)Activator.CreateInstance(ft, true);
                asset.name = f.Name;
                return asset;
            }
            if (IsPlainSerializable(ft)) {
                object instance = Activator.CreateInstance(ft, true);
                if (_depth < MaxDepth) {
                    _depth++;
                    try { FillFields(instance, owner, go); } finally { _depth--; }
                }
                return instance;
            }
            return null;
        }

        /// <summary>Whether the object was made here for a field, or is a blank prefab of Resources (or a copy of either).</summary>
        public static bool IsPlaceholder(GameObject go) { return go.isPlaceholder; }

        static Transform Child(GameObject go, string name, bool rect) {
            Transform existing = go.transform.Find(name);
            if (existing != null) return existing;
            bool was = Engine.creatingAssets;
            Engine.creatingAssets = go.isAsset;
            try {
                GameObject child = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                child.transform.SetParent(go.transform, false);
                child.isPlaceholder = true;
                return child.transform;
            } finally { Engine.creatingAssets = was; }
        }
    }
}
