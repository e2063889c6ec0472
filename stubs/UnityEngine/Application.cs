// Stand-in for UnityEngine.Application (Unity engine) as on an Android device: not the editor;
// persistentDataPath is the player data folder the Player chooses; OpenURL prints the address.
using System;
using UnityEngine.Headless;

namespace UnityEngine {
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, WP8Player = 20 }
    public enum SystemLanguage { English = 10 }

    public static class Application {
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Fixed to Android here, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        /// <summary>The files shipped with the app (asset bundles): StreamingAssets beside the program.</summary>
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; } = 30;
        public static void Quit() { Engine.Quit(); }
        public static void OpenURL(string url) { Console.Out.WriteLine("[url] " + url); }
    }

    public static class Screen {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the current screen resolution.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class SystemInfo {
        public static string deviceModel { get { return "Headless Player"; } }
        public static string deviceName { get { return "headless"; } }
        public static string deviceUniqueIdentifier { get { return "headless-device"; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static string operatingSystem { get { return "Android OS (headless)"; } }
        public static string processorType { get { return Environment.OSVersion.Platform.ToString(); } }
        /// <summary>
        /// Fixed at 4096 here; Unity reports the device's system memory in megabytes.
        /// </summary>
        public static int systemMemorySize { get { return 4096; } }
    }

    public static class Handheld {
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public enum AnisotropicFiltering { Disable = 0 }
    public static class QualitySettings {
        public static int antiAliasing { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
    }
}
