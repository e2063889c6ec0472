// Part of the headless engine stand-in (no Unity counterpart): MonoBehaviour.Invoke and
// InvokeRepeating by method name, due in scaled simulated time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Headless {
    static class Invokes {
        class Entry { public MonoBehaviour owner; public string name; public float due, repeat; public bool cancelled; }
        static readonly List<Entry> entries = new List<Entry>();

        internal static void Reset() { entries.Clear(); }

        internal static void Add(MonoBehaviour owner, string name, float time, float repeat) {
            entries.Add(new Entry { owner = owner, name = name, due = Time.time + time, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour owner, string name) {
            foreach (Entry e in entries.ToArray())
                if (e.owner == (object)owner && (name == null || e.name == name)) { e.cancelled = true; entries.Remove(e); }
        }

        internal static void Run() {
            foreach (Entry e in entries.Where(x => x.due <= Time.time).OrderBy(x => x.due).ToArray()) {
                if (e.cancelled) continue;
                if (!e.owner) { entries.Remove(e); continue; }
                // A repeat of zero or less makes a one-time call in this stub.
                if (e.repeat > 0f) e.due += e.repeat; else entries.Remove(e);
                if (!e.owner.gameObject.activeInHierarchy) continue;
                if (!Messages.Call(e.owner, e.name))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
            }
        }
    }
}
