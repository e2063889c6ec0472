// The start's loop and commands (stand-in for the Unity player and a touch screen), used by
// Program and by the tests alike: wait S, screen, tap PATH, drag FROM TO, key NAME, quit.
// A touch is replaced by naming the object under the finger.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Headless;

namespace Player {
    public class HeadlessPlayer {
        readonly TextWriter _out;
        bool _quit;

        public HeadlessPlayer(string dataDir, TextWriter output, string assetTable = null) {
            _out = output ?? TextWriter.Null;
            Engine.Reset(dataDir);
            new AssetTable(assetTable ?? Path.Combine(AppContext.BaseDirectory, "assets.json")).Register();
        }

        public bool Quit { get { return _quit || Engine.QuitRequested; } }

        /// <summary>
        /// The online path (server state DEV) against the server at url: the game's server, the item
        /// manager, push subscriptions and the purchase check all on it (the ping check follows
        /// SERVER_URL). Set before the first scene loads.
        /// </summary>
        public static void UseServer(string url) {
            if (!url.EndsWith("/")) url += "/";
            Globals.ServerSettings settings = Globals.settings[Globals.ServerState.DEV];
            settings.SERVER_URL = url;
            settings.ITEMMANAGER_URL_DEFAULT = url + "itemmanager/storeitems";
            settings.MASS_PUSH_NOTIFICATIONS_URL_DEFAULT = url + "masspush/";
            settings.PURCHASE_VALIDATION_URL_DEFAULT = url + "purchasevalidation/";
            Globals.serverState = Globals.ServerState.DEV;
        }

        public void Start(string scene) {
            Engine.LoadSceneNow(scene);
        }

        public void Execute(string line) {
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            _out.WriteLine("> " + line.Trim());
            switch (words[0]) {
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "screen": foreach (string l in Screen()) _out.WriteLine(l); break;
                case "tap": Tap(words[1]); break;
                case "drag": Drag(words[1], words[2]); break;
                case "key":
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Engine.Step();
                    break;
                case "quit": _quit = true; break;
                default: _out.WriteLine("[player] unknown command: " + words[0]); break;
            }
        }

        public static string PathOf(GameObject go) {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        static IEnumerable<GameObject> Active() {
            foreach (GameObject root in Engine.Roots().ToArray())
                foreach (Transform t in Engine.Subtree(root.transform))
                    if (t.gameObject.activeInHierarchy) yield return t.gameObject;
        }

        /// <summary>An object by its path from its root, or by a name (or path end) unique among active objects;
        /// "PATH#N" is the N-th (from 1) of the active objects that PATH names, for rows of like cells.</summary>
        public GameObject Find(string path) {
            List<GameObject> all = Active().ToList();
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out int n)) {
                string name = path.Substring(0, hash);
                List<GameObject> like = all.Where(g => PathOf(g) == name || g.name == name || PathOf(g).EndsWith("/" + name)).ToList();
                if (n >= 1 && n <= like.Count) return like[n - 1];
            }
            GameObject exact = all.FirstOrDefault(g => PathOf(g) == path);
            if (exact != null) return exact;
            List<GameObject> found = all.Where(g => g.name == path || PathOf(g).EndsWith("/" + path)).ToList();
            if (found.Count == 1) return found[0];
            _out.WriteLine(found.Count == 0 ? "[player] no active object " + path : "[player] " + found.Count + " objects named " + path + ": " + string.Join(", ", found.Select(PathOf)));
            return null;
        }

        // ---- screen ----

        public List<string> Screen() {
            List<string> lines = new List<string>();
            foreach (GameObject go in Active()) {
                List<string> parts = new List<string>();
                foreach (Component c in go.GetComponents<Component>()) {
                    if (c is Behaviour b && !b.enabled) continue;
                    string shown = Shown(c);
                    if (shown != null) parts.Add(shown);
                }
                if (TakesTap(go)) parts.Add("[tap]");
                if (parts.Count > 0) lines.Add(PathOf(go) + " " + string.Join(" ", parts.Distinct()));
            }
            return lines;
        }

        static object Get(Component c, string property) {
            PropertyInfo p = c.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public);
            return p != null && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : null;
        }

        /// <summary>What a label, text, slider, progress bar or filled image shows.</summary>
        static string Shown(Component c) {
            if (c.GetType().Assembly != Placeholders.StubsAssembly) return null;
            if (Get(c, "text") is string text) return "\"" + text.Replace("\n", "\\n") + "\"";
            string typeName = c.GetType().Name;
            if ((typeName.EndsWith("Slider") || typeName.EndsWith("ProgressBar") || typeName.EndsWith("Scrollbar")) && Get(c, "value") is float v)
                return v.ToString("0.##", CultureInfo.InvariantCulture);
            if (Get(c, "fillAmount") is float fill && Convert.ToString(Get(c, "type")) == "Filled")
                return fill.ToString("0.##", CultureInfo.InvariantCulture);
            return null;
        }

        static readonly string[] TapMessages = { "OnClick", "OnPress" };

        static bool TakesTap(GameObject go) {
            foreach (Component c in go.GetComponents<Component>()) {
                if (!(c is MonoBehaviour mb) || !mb.enabled) continue;
                if (Touch.NguiHits(go) && TapMessages.Any(m => Messages.Find(c.GetType(), m) != null)) return true;
                if (Touch.UguiTakes(go) && c.GetType().GetInterfaces().Any(i => i.Name == "IPointerClickHandler" || i.Name == "IPointerDownHandler")) return true;
            }
            return false;
        }

        // ---- touch ----

        void Tap(string path) {
            GameObject go = Find(path);
            if (go == null) return;
            Touch touch = new Touch(go);
            Engine.Step();
            touch.Release(go, true);
            Engine.Step();
        }

        void Drag(string from, string to) {
            GameObject a = Find(from), b = Find(to);
            if (a == null || b == null) return;
            Touch touch = new Touch(a);
            Engine.Step();
            touch.DragTo(b);
            Engine.Step();
            touch.Release(b, false);
            Engine.Step();
        }
    }
}
