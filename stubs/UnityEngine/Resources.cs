// Stand-in for UnityEngine.Resources (Unity engine): Load by path without extension. A file
// src/Resources/<path>.* (copied to the build output) gives a TextAsset; a path the asset table
// names gives that object; any other path a blank placeholder of the asked type (missing art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine {
    public static class Resources {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        internal static void Reset() { _cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance) {
            string key = path + "|" + systemTypeInstance.FullName;
            if (_cache.TryGetValue(key, out Object cached) && cached) return cached;
            return _cache[key] = Find(path, systemTypeInstance);
        }

        static Object Find(string path, Type type) {
            Object provided = Engine.ResourceProvider?.Invoke(path, type);
            if (provided != null) return provided;
            string file = FindFile(path);
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            if (type == typeof(TextAsset)) return null;
            // Unity's Load gives null for a path with no asset. This stub gives a blank
            // placeholder instead, and null only for a TextAsset or an abstract type.
            return Placeholder(Path.GetFileName(path), type);
        }

        static string FindFile(string path) {
            string dir = Path.Combine(Engine.ResourcesRoot ?? "", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
        }

        /// <summary>A blank asset of the asked type: a prefab (with the component if one is asked) or a blank object.</summary>
        public static Object Placeholder(string name, Type type) {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
                if (type.IsAbstract && type != typeof(Object)) return null;
                return Engine.CreateAsset<Object>(() => {
                    GameObject go = new GameObject(name) { isPlaceholder = true };
                    if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type) ?? go.AddComponent(type);
                    return go;
                });
            }
            if (type.IsAbstract) return null;
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type) {
            return Engine.Track(new ResourceRequest { load = () => Load(path, type) });
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which unloads the given asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return Engine.Operation(null); }
    }

    public class ResourceRequest : AsyncOperation {
        internal Func<Object> load;
        Object _asset;
        public Object asset { get { if (_asset == null && isDone && load != null) { _asset = load(); load = null; } return _asset; } }
    }
}
