// Stand-in for UnityEngine.Physics, Ray and RaycastHit (Unity engine): queries and trigger messages
// against the colliders' world-space boxes and spheres (see Colliders.cs). After each FixedUpdate step
// every pair of enabled colliders on active objects where one is a trigger and one side has a
// Rigidbody (and not both the same one) that overlaps gets OnTriggerEnter, then OnTriggerStay on
// later steps, and OnTriggerExit once it no longer overlaps or a side is disabled, deactivated or
// destroyed; each side's object hears it (and its Rigidbody's object, where that differs), as in Unity.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine {
    public struct Ray {
        Vector3 _origin, _direction;
        public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }
        public Vector3 origin { get { return _origin; } set { _origin = value; } }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }
    }

    public static class Physics {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        static readonly List<Collider> _all = new List<Collider>();
        static List<KeyValuePair<Collider, Collider>> _contacts = new List<KeyValuePair<Collider, Collider>>();

        static Physics() { Engine.FixedStep += Step; }

        internal static void Register(Collider c) { _all.Add(c); }

        static IEnumerable<Collider> Live(int layerMask) {
            _all.RemoveAll(c => !c);
            return _all.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        /// <summary>Whether two shapes overlap (touching counts): the distance between the centres
        /// against the summed half-extents, then against the summed radii.</summary>
        static bool Overlaps(Collider.Shape a, Collider.Shape b) {
            Vector3 d = Collider.Abs(a.center - b.center) - (a.extents + b.extents);
            Vector3 outside = new Vector3(Mathf.Max(d.x, 0f), Mathf.Max(d.y, 0f), Mathf.Max(d.z, 0f));
            float r = a.radius + b.radius;
            return outside.sqrMagnitude <= r * r;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) {
            Collider.Shape sphere = new Collider.Shape { center = position, radius = radius };
            return Live(layerMask).Where(c => Overlaps(sphere, c.GetShape())).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        /// <summary>The nearest shape the ray enters within the distance; a ray starting inside a shape does not hit it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            foreach (Collider c in Live(layerMask)) {
                float? t = Entry(ray, c.GetShape());
                if (t.HasValue && t.Value <= best) {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        static float? Entry(Ray ray, Collider.Shape s) {
            Vector3 o3 = ray.origin - s.center, d3 = ray.direction;
            float[] o = { o3.x, o3.y, o3.z }, d = { d3.x, d3.y, d3.z }, ext = { s.extents.x, s.extents.y, s.extents.z };
            if (s.radius > 0f) { // sphere
                float b = Vector3.Dot(o3, d3), c = o3.sqrMagnitude - s.radius * s.radius, disc = b * b - c;
                if (c <= 0f || disc < 0f) return null;
                float t = -b - Mathf.Sqrt(disc);
                return t >= 0f ? t : (float?)null;
            }
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++) { // box: the slabs of the three axes
                float oi = o[i], di = d[i], e = ext[i];
                if (Mathf.Abs(di) < 1e-9f) { if (Mathf.Abs(oi) > e) return null; continue; }
                float t1 = (-e - oi) / di, t2 = (e - oi) / di;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : (float?)null;
        }

        static void Step() {
            List<Collider> live = Live(AllLayers).ToList();
            Collider.Shape[] shapes = live.Select(c => c.GetShape()).ToArray();
            Rigidbody[] bodies = live.Select(c => c.attachedRigidbody).ToArray();
            List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++) {
                    if (!live[i].isTrigger && !live[j].isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null || bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (Overlaps(shapes[i], shapes[j])) now.Add(new KeyValuePair<Collider, Collider>(live[i], live[j]));
                }
            HashSet<(int, int)> before = new HashSet<(int, int)>(_contacts.Select(Key));
            HashSet<(int, int)> after = new HashSet<(int, int)>(now.Select(Key));
            List<KeyValuePair<Collider, Collider>> was = _contacts;
            _contacts = now;
            foreach (KeyValuePair<Collider, Collider> p in now) Send(p, before.Contains(Key(p)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> p in was) if (!after.Contains(Key(p))) Send(p, "OnTriggerExit");
        }

        static (int, int) Key(KeyValuePair<Collider, Collider> p) { return (p.Key.GetInstanceID(), p.Value.GetInstanceID()); }

        static void Send(KeyValuePair<Collider, Collider> pair, string message) {
            Send(pair.Key, pair.Value, message);
            Send(pair.Value, pair.Key, message);
        }

        static void Send(Collider self, Collider other, string message) {
            GameObject go = self.gameObject;
            if (go == null || go.destroyed) return;
            Messages.Send(go, message, other);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != go) Messages.Send(body.gameObject, message, other);
        }
    }
}
