// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept as JSON in the player data folder that
// the Player chooses, written on every change so that a restart finds it.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Headless;

namespace UnityEngine {
    public static class PlayerPrefs {
        static Dictionary<string, string> _values = new Dictionary<string, string>();
        static string File { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

        internal static void Load() {
            _values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }

        public static void Save() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(_values)); }
        public static bool HasKey(string key) { return _values.ContainsKey(key); }
        public static void DeleteKey(string key) { _values.Remove(key); Save(); }
        public static string GetString(string key, string defaultValue = "") { return _values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { _values[key] = value; Save(); }
    }
}
