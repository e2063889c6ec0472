// Stand-in for UnityEngine.Debug (Unity engine): prints to standard output as "[log] ...",
// "[warning] ...", "[error] ..."; the drawing helpers draw nothing.
using System;

namespace UnityEngine {
    public static class Debug {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write("log", message); }
        public static void Log(object message, Object context) { Write("log", message); }
        public static void LogFormat(string format, params object[] args) { Write("log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("warning", message); }
        public static void LogWarning(object message, Object context) { Write("warning", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("warning", string.Format(format, args)); }
        public static void LogError(object message) { Write("error", message); }
        public static void LogError(object message, Object context) { Write("error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("error", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("error", exception); }
        public static void LogException(Exception exception, Object context) { Write("error", exception); }
        public static void Assert(bool condition) { if (!condition) Write("error", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("error", message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void Break() { }

        /// <summary>Every line the stand-in prints goes through here; the Player and tests may listen.</summary>
        public static event Action<string, string> written;

        static void Write(string kind, object message) {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine("[" + kind + "] " + text);
            written?.Invoke(kind, text);
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
}
