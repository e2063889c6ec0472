// Part of the headless engine stand-in (no Unity counterpart): finds Unity messages (Awake, Update,
// OnTriggerEnter, SendMessage targets...) by name at any access level, as Unity does, and runs them;
// an exception in one is logged and the caller goes on.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine.Headless {
    public static class Messages {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> cache = new ConcurrentDictionary<(Type, string), MethodInfo>();

        /// <summary>The method of that name declared on the type or its bases (most derived first).</summary>
        public static MethodInfo Find(Type type, string name) {
            return cache.GetOrAdd((type, name), key => {
                for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
                    MethodInfo best = null;
                    foreach (MethodInfo m in t.GetMethods(Flags)) {
                        if (m.Name != key.Item2 || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                        if (best == null || m.GetParameters().Length < best.GetParameters().Length) best = m;
                    }
                    if (best != null) return best;
                }
                return null;
            });
        }

        /// <summary>Runs the message on one behaviour; true if it has the method.</summary>
        public static bool Call(MonoBehaviour mb, string name, object arg = null) {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            Invoke(mb, m, arg);
            return true;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object arg) {
            try {
                ParameterInfo[] ps = m.GetParameters();
                object r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (r is IEnumerator e && mb) mb.StartCoroutine(e);
                return r;
            } catch (TargetInvocationException ex) {
                Debug.LogException(ex.InnerException ?? ex);
            } catch (Exception ex) {
                Debug.LogException(ex);
            }
            return null;
        }

        /// <summary>SendMessage: every active, enabled-or-not behaviour on the object that has the method
        /// in a form that takes the argument.</summary>
        public static bool Send(GameObject go, string name, object arg) {
            bool any = false;
            if (!go.activeInHierarchy) return false;
            foreach (Component c in go.components.ToArray()) {
                if (c is MonoBehaviour mb && mb) {
                    MethodInfo m = Find(mb.GetType(), name);
                    if (m == null || arg != null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) continue;
                    any = true;
                    Invoke(mb, m, arg);
                }
            }
            return any;
        }
    }
}
