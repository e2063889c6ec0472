// Part of the headless engine stand-in (no Unity counterpart): Object.Instantiate. A GameObject is
// deep-cloned with its children and components; references inside the clone point at the clone;
// serialized fields of the game's components are copied as Unity copies them (plain [Serializable]
// classes, arrays and lists by value), engine and UI-kit components whole; other objects are copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Headless {
    /// <summary>
    /// Does Instantiate's work: CloneTree rebuilds a GameObject (or a component's object) with its
    /// children, mapping each source object, transform and component to its copy. Only then are
    /// component fields copied, so Remap turns references into the tree into the matching clone and
    /// leaves other references alone. Everything runs inside Engine.Construct, so Awake and
    /// OnEnable wait until every field is set, and the clone is a scene object even when made
    /// during CreateAsset.
    /// </summary>
    static class Cloner {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool was = Engine.creatingAssets;
            Engine.creatingAssets = false;
            try {
                Engine.Construct(() => {
                    GameObject root = CloneTree(source, map);
                    root.name = source.name + "(Clone)";
                    foreach (KeyValuePair<Object, Object> p in map.ToArray())
                        if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
                    if (position.HasValue) root.transform.position = position.Value;
                    if (rotation.HasValue) root.transform.rotation = rotation.Value;
                });
            } finally { Engine.creatingAssets = was; }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
            GameObject dst = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            dst.activeSelfValue = src.activeSelfValue;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.isPlaceholder = src.isPlaceholder;
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (src.transform is RectTransform srt) ((RectTransform)dst.transform).CopyRect(srt);
            dst.transform.CopyLocal(src.transform);
            foreach (Component c in src.components)
                if (c && !(c is Transform)) {
                    Component d = Engine.AddComponent(dst, c.GetType());
                    if (d is Behaviour b) b.enabledValue = ((Behaviour)c).enabledValue;
                    map[c] = d;
                }
            foreach (Transform child in src.transform.children) {
                GameObject cd = CloneTree(child.gameObject, map);
                cd.transform.parentValue = dst.transform;
                dst.transform.children.Add(cd.transform);
            }
            return dst;
        }

        static IEnumerable<FieldInfo> CopiedFields(Type type) {
            if (type.Assembly != Placeholders.StubsAssembly) return Placeholders.SerializedFields(type);
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(All).Where(f => !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
            return list;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0) {
            foreach (FieldInfo f in CopiedFields(src.GetType()))
                f.SetValue(dst, Remap(f.GetValue(src), map, depth));
        }

        static object Remap(object value, Dictionary<Object, Object> map, int depth) {
            switch (value) {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return value;
                case Array a: {
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth), i);
                    return copy;
                }
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>): {
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map, depth));
                    return copy;
                }
                case IDictionary dict when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>): {
                    IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry e in dict) copy[Remap(e.Key, map, depth)] = Remap(e.Value, map, depth);
                    return copy;
                }
            }
            Type t = value.GetType();
            if (t.IsClass && t.IsSerializable && !(value is Delegate) && !(value is IEnumerable) && depth < 10) {
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
