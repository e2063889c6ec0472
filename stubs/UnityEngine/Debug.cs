// Stand-in for UnityEngine.Debug (Unity engine): prints to standard output as "[log] ...",
// "[warning] ...", "[error] ...".
using System;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) { Write("log", message); }
        public static void Log(object message, Object context) { Write("log", message); }
        public static void LogWarning(object message) { Write("warning", message); }
        public static void LogWarning(object message, Object context) { Write("warning", message); }
        public static void LogError(object message) { Write("error", message); }
        public static void LogError(object message, Object context) { Write("error", message); }
        public static void LogException(Exception exception) { Write("error", exception); }

        /// <summary>Every line the stand-in prints goes through here; the Player and tests may listen.</summary>
        public static event Action<string, string> written;

        static void Write(string kind, object message) {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine("[" + kind + "] " + text);
            written?.Invoke(kind, text);
        }
    }

    public enum LogType { Error = 0, Exception = 4 }
}
