// The headless engine of the stand-in (no Unity counterpart): plays the Unity player's part. It keeps
// the objects of the loaded scenes, runs the frame loop in simulated time (1/30 s a frame: Start,
// FixedUpdate steps with physics, Update, coroutines, Invoke, LateUpdate, end of frame, destroys,
// scene loads), and builds scenes, prefabs and resources through the providers the Player sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine.Headless {
    /// <summary>
    /// Holds every scene object and behaviour in registration order and drives them by hand. Each
    /// Step adds one frame of time, runs pending Starts, catches up FixedUpdate steps with physics
    /// and their coroutines, then runs Update, coroutines, Invoke, LateUpdate, end-of-frame
    /// coroutines, due destroys, a queued scene load and finished async operations. AddComponent
    /// and ChangeActive send Awake, OnEnable and OnDisable as objects become active; inside
    /// Construct those messages wait until the whole build is done, and objects made under
    /// CreateAsset stay out of the lists entirely. Reset clears all of this and sets the data
    /// folder, clock and random seed.
    /// </summary>
    public static class Engine {
        /// <summary>
        /// Every frame advances game and unscaled time by exactly this much, however long it really
        /// took; Unity measures each frame's real length instead.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Builds the root objects of a scene by name; false if the scene is unknown.</summary>
        public static Func<string, bool> SceneBuilder;
        /// <summary>An asset for a Resources path and type, or null to fall back to files and placeholders.</summary>
        public static Func<string, Type, Object> ResourceProvider;
        /// <summary>An object for a serialized field that the asset table names, or null.</summary>
        public static Func<Component, FieldInfo, Object> FieldProvider;
        /// <summary>Run after each FixedUpdate step (the physics stand-in listens).</summary>
        public static event Action FixedStep;

        public static string DataPath { get; private set; }
        public static string ResourcesRoot { get; set; }
        public static string ActiveScene { get; private set; } = "";
        public static bool QuitRequested { get; private set; }

        internal static bool creatingAssets;
        static int _constructing;
        static readonly List<Component> _constructed = new List<Component>();
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> _operations = new List<AsyncOperation>();
        static string _pendingScene;

        /// <summary>Destroys everything and starts again at time 0 with this data folder.</summary>
        public static void Reset(string dataPath, string resourcesRoot = null) {
            foreach (GameObject go in _objects.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
            _objects.Clear(); _behaviours.Clear(); _destroys.Clear(); _operations.Clear(); _constructed.Clear();
            Coroutines.Reset(); Invokes.Reset(); Resources.Reset(); Input.Reset();
            _pendingScene = null; _constructing = 0; creatingAssets = false; QuitRequested = false; ActiveScene = "";
            Time.Reset();
            // The random generator gets the same seed on every reset, so a run repeats; Unity
            // seeds it differently at each start.
            Random.InitState(12345);
            DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            ResourcesRoot = resourcesRoot ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            PlayerPrefs.Load();
        }

        public static void LoadScene(string name) { _pendingScene = name; }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Run(float seconds) {
            int frames = Mathf.Max(0, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        static int BusyWorkers() {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            return max - available;
        }

        /// <summary>Work that a frame handed to the thread pool finishes before the next frame, as on an
        /// infinitely fast device, so that a run repeats however fast this machine is (waits at most
        /// 30 s of real time).</summary>
        static void Settle(long pending, int busy) {
            Stopwatch watch = Stopwatch.StartNew();
            while ((ThreadPool.PendingWorkItemCount > pending || BusyWorkers() > busy) && watch.ElapsedMilliseconds < 30000) Thread.Sleep(1);
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Step() {
            long pending = ThreadPool.PendingWorkItemCount;
            int busy = BusyWorkers();
            Time.frames++;
            Time.unscaledValue += FrameTime;
            Time.timeValue += FrameTime * Time.timeScale;
            RunStarts();
            // Fixed steps catch up with no limit per frame, so a large timeScale runs many of
            // them, unlike Unity, whose Time.maximumDeltaTime caps how much time one frame may
            // add; the 1e-5 tolerance still counts a step that float drift leaves just short.
            while (Time.fixedTimeValue + Time.fixedDeltaTime <= Time.timeValue + 1e-5f) {
                Time.fixedTimeValue += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try {
                    Broadcast("FixedUpdate");
                    FixedStep?.Invoke();
                    Coroutines.RunAfterFixed();
                } finally { Time.inFixedStep = false; }
            }
            RunStarts();
            Broadcast("Update");
            Coroutines.RunFrame();
            Invokes.Run();
            Broadcast("LateUpdate");
            Coroutines.RunEndOfFrame();
            RunDestroys();
            if (_pendingScene != null) {
                string scene = _pendingScene;
                _pendingScene = null;
                LoadSceneNow(scene);
            }
            foreach (AsyncOperation op in _operations.ToArray()) if (op.isDone) { _operations.Remove(op); op.Complete(); }
            Input.EndFrame();
            Settle(pending, busy);
        }

        public static void Quit() {
            // Only OnApplicationQuit goes out, to behaviours that have had Awake, and Run stops
            // stepping frames; Unity goes on to disable and destroy the scene's objects with
            // OnDisable and OnDestroy, which does not happen here.
            foreach (MonoBehaviour mb in _behaviours.ToArray()) if (mb && mb.awoken) Messages.Call(mb, "OnApplicationQuit");
            QuitRequested = true;
        }

        internal static AsyncOperation Operation(Action onDone) { return Track(new AsyncOperation { onDone = onDone }); }
        internal static T Track<T>(T op) where T : AsyncOperation {
            op.doneFrame = Time.frameCount + 1;
            _operations.Add(op);
            return op;
        }

        /// <summary>Loads a scene at once (the first scene, before the first frame).</summary>
        public static void LoadSceneNow(string name) {
            // The current scene's objects, except DontDestroyOnLoad ones, are destroyed before the
            // builder is asked, so an unknown scene leaves an empty world and ActiveScene still
            // names it; Unity keeps the current scene when the requested one is not in the build.
            foreach (GameObject go in _objects.ToArray())
                if (go && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            ActiveScene = name;
            if (SceneBuilder == null || !SceneBuilder(name))
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else SceneManagement.SceneManager.Loaded(name);
        }

        // ---- objects and components ----

        internal static void Register(GameObject go) { if (!go.isAsset) _objects.Add(go); }

        public static IEnumerable<GameObject> SceneObjects() { return _objects.Where(g => g); }
        public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

        internal static int RootIndex(Transform t) { return Roots().Select(g => g.transform).ToList().IndexOf(t); }

        internal static IEnumerable<Object> FindObjects(Type type) {
            if (type == typeof(GameObject)) return SceneObjects().Where(g => g.activeInHierarchy);
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c && type.IsInstanceOfType(c));
        }

        static bool NeedsRectTransform(Type t) {
            for (; t != null; t = t.BaseType) {
                if (t.Namespace == "UnityEngine.UI" || t.Namespace == "UnityEngine.EventSystems") return true;
                foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), false))
                    if (r.m_Type0 == typeof(RectTransform) || r.m_Type1 == typeof(RectTransform) || r.m_Type2 == typeof(RectTransform)) return true;
            }
            return false;
        }

        internal static Component AddComponent(GameObject go, Type type) {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface) {
                Debug.LogError("AddComponent: '" + type + "' is not a component type that can be added.");
                return null;
            }
            if (go.transform != null && typeof(Transform).IsAssignableFrom(type)) {
                if (type == typeof(RectTransform) && !(go.transform is RectTransform)) SwapToRect(go);
                return go.transform;
            }
            if (go.transform != null && !(go.transform is RectTransform) && NeedsRectTransform(type)) SwapToRect(go);
            for (Type t = type; t != null; t = t.BaseType)
                foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), false))
                    foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                        if (req != null && !typeof(Transform).IsAssignableFrom(req) && go.GetComponent(req) == null && !req.IsAbstract) AddComponent(go, req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is Transform tr) go.transform = tr;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go.isAsset) _behaviours.Add(mb);
            if (_constructing > 0) { _constructed.Add(c); return c; }
            Placeholders.Fill(c);
            if (mb != null && !go.isAsset && go.activeInHierarchy) Wake(mb);
            return c;
        }

        static void SwapToRect(GameObject go) {
            Transform old = go.transform;
            RectTransform rt = new RectTransform { owner = go };
            rt.CopyLocal(old);
            rt.parentValue = old.parentValue;
            if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform child in old.children) child.parentValue = rt;
            go.components[go.components.IndexOf(old)] = rt;
            go.transform = rt;
            old.destroyed = true;
        }

        static void Wake(MonoBehaviour mb) {
            if (!mb.awoken) {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb && mb.enabledValue && mb.gameObject.activeInHierarchy) {
                Messages.Call(mb, "OnEnable");
                mb.startQueued = true;
            }
        }

        /// <summary>Builds objects without messages, then fills placeholders and wakes them all, so that
        /// references set while building (scenes, clones) are in place before any Awake.</summary>
        public static void Construct(Action build) {
            _constructing++;
            int first = _constructed.Count;
            try { build(); } finally { _constructing--; }
            List<Component> made = _constructed.Skip(first).ToList();
            _constructed.RemoveRange(first, _constructed.Count - first);
            if (_constructing > 0) { _constructed.AddRange(made); return; }
            foreach (Component c in made) if (c) Placeholders.Fill(c);
            foreach (Component c in made)
                if (c is MonoBehaviour mb && mb && !mb.awoken && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        /// <summary>Creates a prefab or other asset: its objects are kept out of the scene and get no messages.</summary>
        public static T CreateAsset<T>(Func<T> make) {
            bool was = creatingAssets;
            creatingAssets = true;
            try { return make(); } finally { creatingAssets = was; }
        }

        internal static void SetAsset(GameObject go, bool asset) {
            foreach (Transform t in Subtree(go.transform)) {
                GameObject g = t.gameObject;
                if (g.isAsset == asset) continue;
                g.isAsset = asset;
                if (asset) { _objects.Remove(g); _behaviours.RemoveAll(b => b.gameObject == g); }
                else {
                    _objects.Add(g);
                    foreach (Component c in g.components) if (c is MonoBehaviour mb) _behaviours.Add(mb);
                }
            }
        }

        public static IEnumerable<Transform> Subtree(Transform t) {
            yield return t;
            foreach (Transform c in t.children.ToArray()) foreach (Transform d in Subtree(c)) yield return d;
        }

        /// <summary>Runs a change of active state or parent and sends OnEnable/Awake or OnDisable to
        /// every behaviour whose object changed state.</summary>
        internal static void ChangeActive(GameObject go, Action change) {
            if (go.isAsset || _constructing > 0 || go.transform == null) { change(); return; }
            List<KeyValuePair<GameObject, bool>> before = Subtree(go.transform).Select(t => new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy)).ToList();
            change();
            foreach (KeyValuePair<GameObject, bool> p in before) {
                GameObject g = p.Key;
                bool now = g.activeInHierarchy;
                if (now == p.Value) continue;
                foreach (Component c in g.components.ToArray()) {
                    if (!(c is MonoBehaviour mb) || !mb) continue;
                    if (now && g.activeInHierarchy) Wake(mb);
                    else if (!now && mb.awoken && mb.enabledValue) {
                        Messages.Call(mb, "OnDisable");
                        Coroutines.Stop(mb, x => true);
                    }
                }
            }
        }

        internal static void ChangeEnabled(Behaviour b, bool value) {
            b.enabledValue = value;
            if (!(b is MonoBehaviour mb) || b.gameObject == null || b.gameObject.isAsset || !b.gameObject.activeInHierarchy || _constructing > 0) return;
            if (value) Wake(mb);
            else if (mb.awoken) Messages.Call(mb, "OnDisable");
        }

        // ---- the loop ----

        static readonly Dictionary<(Type, string), Action<MonoBehaviour>> _fast = new Dictionary<(Type, string), Action<MonoBehaviour>>();

        static Action<MonoBehaviour> Fast(Type type, string name) {
            if (_fast.TryGetValue((type, name), out Action<MonoBehaviour> a)) return a;
            MethodInfo m = Messages.Find(type, name);
            if (m != null && m.GetParameters().Length == 0 && m.ReturnType == typeof(void)) {
                ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour));
                a = Expression.Lambda<Action<MonoBehaviour>>(Expression.Call(Expression.Convert(p, m.DeclaringType), m), p).Compile();
            } else if (m != null) {
                a = mb => Messages.Invoke(mb, m, null);
            }
            _fast[(type, name)] = a;
            return a;
        }

        static void Broadcast(string message) {
            foreach (MonoBehaviour mb in _behaviours.ToArray()) {
                Action<MonoBehaviour> a = Fast(mb.GetType(), message);
                if (a == null || !mb.started || !mb.enabledValue || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                try { a(mb); } catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        static void RunStarts() {
            foreach (MonoBehaviour mb in _behaviours.ToArray()) {
                if (!mb.startQueued || mb.started || mb.destroyed || !mb.enabledValue || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Messages.Call(mb, "Start");
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t) {
            _destroys.Add(new KeyValuePair<Object, float>(obj, Time.timeValue + t));
        }

        static void RunDestroys() {
            foreach (KeyValuePair<Object, float> d in _destroys.ToArray()) {
                if (d.Value > Time.timeValue + 1e-5f) continue;
                _destroys.Remove(d);
                if (d.Key) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj) {
            switch (obj) {
                case GameObject go:
                    if (go.activeInHierarchy) ChangeActive(go, () => go.activeSelfValue = false);
                    foreach (Transform t in Subtree(go.transform).Reverse()) {
                        foreach (Component c in t.gameObject.components.ToArray()) Release(c);
                        t.gameObject.destroyed = true;
                        _objects.Remove(t.gameObject);
                    }
                    go.transform.parentValue?.children.Remove(go.transform);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabledValue && c.gameObject.activeInHierarchy) Messages.Call(mb, "OnDisable");
                    Release(c);
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void Release(Component c) {
            if (c is MonoBehaviour mb) {
                Coroutines.Stop(mb, x => true);
                Invokes.Cancel(mb, null);
                if (mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy");
                _behaviours.Remove(mb);
            }
            c.destroyed = true;
        }
    }
}
