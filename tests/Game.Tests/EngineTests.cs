// The engine stand-in's rules that the game relies on, run through its own loop.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    public class Recorder : MonoBehaviour {
        public static readonly List<string> log = new List<string>();
        public Transform target;
        public GameObject other;
        int _updates;

        void Awake() { log.Add("Awake " + name); }
        void OnEnable() { log.Add("OnEnable " + name); }
        void Start() { log.Add("Start " + name); }
        void Update() { if (_updates++ == 0) log.Add("Update " + name); }
        void OnDisable() { log.Add("OnDisable " + name); }
        void OnDestroy() { log.Add("OnDestroy " + name); }
        void Fire() { log.Add("Fire at " + Time.time.ToString("0.00")); }

        public IEnumerator Wait(float seconds) {
            log.Add("wait from " + Time.time.ToString("0.00"));
            yield return new WaitForSeconds(seconds);
            log.Add("woke at " + Time.time.ToString("0.00"));
        }
    }

    public class Wired : MonoBehaviour {
        [System.Serializable] public class Settings { public Transform target; }
        public UnityEngine.UI.Text label;
        [SerializeField] GameObject holder;
        public Sprite icon;
        public int[] counts;
        public List<string> names;
        public string title;
        public Recorder assignedByCode;
        [SerializeField] Recorder wiredInScene;
        public Settings settings;
        public GameObject Holder { get { return holder; } }
        public Recorder WiredInScene { get { return wiredInScene; } }
        void OnTriggerEnter(Collider other) { Recorder.log.Add("enter " + other.name); }
        void OnTriggerExit(Collider other) { Recorder.log.Add("exit " + other.name); }
    }

    public class EngineTests {
        public EngineTests() {
            Engine.Reset(null);
            Recorder.log.Clear();
        }

        [Fact]
        public void MessagesComeInUnitysOrder() {
            GameObject go = new GameObject("a");
            go.AddComponent<Recorder>();
            Assert.Equal(new[] { "Awake a", "OnEnable a" }, Recorder.log);
            Engine.Step();
            Assert.Equal(new[] { "Awake a", "OnEnable a", "Start a", "Update a" }, Recorder.log);

            GameObject sleeping = new GameObject("b");
            sleeping.SetActive(false);
            sleeping.AddComponent<Recorder>();
            Assert.DoesNotContain("Awake b", Recorder.log);
            sleeping.SetActive(true);
            go.SetActive(false);
            Object.Destroy(sleeping);
            Assert.True(sleeping);
            Engine.Step();
            Assert.False(sleeping);
            Assert.Equal(new[] { "Awake b", "OnEnable b", "OnDisable a", "Start b", "Update b", "OnDisable b", "OnDestroy b" }, Recorder.log.GetRange(4, 7));
        }

        [Fact]
        public void CoroutinesAndInvokeRunInSimulatedTime() {
            Recorder r = new GameObject("c").AddComponent<Recorder>();
            Recorder.log.Clear();
            Engine.Step();
            Recorder.log.Clear();
            r.StartCoroutine(r.Wait(1f));
            r.Invoke("Fire", 0.5f);
            Engine.Run(0.4f);
            Assert.Equal(new[] { "wait from 0.03" }, Recorder.log);
            Engine.Run(0.2f);
            Assert.Equal("Fire at 0.53", Recorder.log[1]);
            Engine.Run(0.5f);
            Assert.Equal(new[] { "wait from 0.03", "Fire at 0.53", "woke at 1.03" }, Recorder.log);

            r.StartCoroutine(r.Wait(1f));
            r.gameObject.SetActive(false);
            r.gameObject.SetActive(true);
            Engine.Run(2f);
            Assert.Single(Recorder.log.FindAll(l => l.StartsWith("woke")));
        }

        [Fact]
        public void InstantiateClonesTheHierarchyAndRemapsInnerReferences() {
            GameObject outside = new GameObject("outside");
            GameObject prefab = Engine.CreateAsset(() => {
                GameObject root = new GameObject("unit");
                GameObject child = new GameObject("head");
                child.transform.SetParent(root.transform, false);
                child.transform.localPosition = new Vector3(0, 2, 0);
                Recorder rec = root.AddComponent<Recorder>();
                rec.target = child.transform;
                rec.other = outside;
                return root;
            });
            Assert.Empty(Recorder.log);

            Recorder clone = Object.Instantiate(prefab.GetComponent<Recorder>(), new Vector3(5, 0, 0), Quaternion.identity);
            Assert.Equal("unit(Clone)", clone.name);
            Assert.Same(clone.transform, clone.target.parent);
            Assert.NotSame(prefab.transform.GetChild(0), clone.target);
            Assert.Equal(new Vector3(5, 2, 0), clone.target.position);
            Assert.Equal(outside, clone.other);
            Assert.Equal(new[] { "Awake unit(Clone)", "OnEnable unit(Clone)" }, Recorder.log);
        }

        [Fact]
        public void LoadSceneKeepsOnlyWhatIsNotDestroyedOnLoad() {
            Engine.SceneBuilder = scene => { new GameObject("built in " + scene); return true; };
            GameObject kept = new GameObject("kept"), lost = new GameObject("lost");
            Object.DontDestroyOnLoad(kept);
            SceneManager.LoadScene("Next");
            Engine.Step();
            Assert.True(kept);
            Assert.False(lost);
            Assert.NotNull(GameObject.Find("built in Next"));
            Assert.Equal("Next", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SerializedFieldsGetPlaceholdersAsSceneFilesWouldWireThem() {
            Wired w = new GameObject("screen").AddComponent<Wired>();
            Assert.Equal("label", w.label.name);
            Assert.Same(w.transform, w.label.transform.parent);
            Assert.IsType<RectTransform>(w.label.transform);
            Assert.Same(w.transform, w.Holder.transform.parent);
            Assert.NotNull(w.icon);
            Assert.Empty(w.counts);
            Assert.Empty(w.names);
            Assert.Equal("", w.title);
            Assert.Null(w.assignedByCode);
            Assert.Contains("Awake wiredInScene", Recorder.log);
            Assert.Equal("target", w.settings.target.name);
        }

        [Fact]
        public void TriggersEnterAndExitAtFixedSteps() {
            Wired mover = new GameObject("mover").AddComponent<Wired>();
            BoxCollider box = mover.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            mover.gameObject.AddComponent<Rigidbody>();
            GameObject wall = new GameObject("wall");
            wall.AddComponent<SphereCollider>().radius = 0.5f;
            wall.transform.position = new Vector3(3, 0, 0);
            List<string> triggers = new List<string>();
            for (int x = 0; x <= 6; x++) {
                mover.transform.position = new Vector3(x, 0, 0);
                Engine.Step();
                triggers = Recorder.log.FindAll(l => l.StartsWith("enter ") || l.StartsWith("exit "));
                if (x == 1) Assert.Empty(triggers);
                if (x == 3) Assert.Equal(new[] { "enter wall" }, triggers);
            }
            Assert.Equal(new[] { "enter wall", "exit wall" }, triggers);
        }

        [Fact]
        public void ResourcesLoadReadsTextAssetsAndGivesPlaceholdersForMissingArt() {
            string root = Path.Combine(Engine.DataPath, "res");
            Directory.CreateDirectory(Path.Combine(root, "Core", "Data"));
            File.WriteAllText(Path.Combine(root, "Core", "Data", "table.json"), "{\"a\":1}");
            Engine.ResourcesRoot = root;
            Assert.Equal("{\"a\":1}", Resources.Load<TextAsset>("Core/Data/table").text);
            Assert.Null(Resources.Load<TextAsset>("Core/Data/missing"));
            GameObject art = Resources.Load<GameObject>("Units/Models/giant");
            Assert.Equal("giant", art.name);
            Assert.Null(GameObject.Find("giant"));
        }
    }
}
