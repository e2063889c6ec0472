// Stand-in for UnityEngine.Time (Unity engine): simulated time only; a frame is 1/30 s of game time
// and every clock, real-time ones too, follows the headless engine's frames, so a run repeats exactly.
namespace UnityEngine {
    public static class Time {
        internal static float timeValue, unscaledValue, fixedTimeValue, levelLoadTime;
        internal static int frames;
        internal static bool inFixedStep;
        static float _timeScale = 1f;

        public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0f, value); } }
        public static float unscaledDeltaTime { get { return Headless.Engine.FrameTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : unscaledDeltaTime * _timeScale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return inFixedStep ? fixedTimeValue : timeValue; } }
        public static float unscaledTime { get { return unscaledValue; } }
        public static float realtimeSinceStartup { get { return unscaledValue; } }
        public static float fixedTime { get { return fixedTimeValue; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeSinceLevelLoad { get { return timeValue - levelLoadTime; } }
        public static int frameCount { get { return frames; } }
        public static bool inFixedTimeStep { get { return inFixedStep; } }

        internal static void Reset() { timeValue = unscaledValue = fixedTimeValue = levelLoadTime = 0f; frames = 0; _timeScale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false; }
    }
}
