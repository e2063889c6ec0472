// Stand-in for UnityEngine.Time (Unity engine): simulated time only; a frame is 1/30 s of game time
// and every clock, real-time ones too, follows the headless engine's frames, so a run repeats exactly.
namespace UnityEngine {
    public static class Time {
        internal static float timeValue, unscaledValue, fixedTimeValue;
        internal static int frames;
        internal static bool inFixedStep;
        static float _timeScale = 1f;

        public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0f, value); } }
        public static float unscaledDeltaTime { get { return Headless.Engine.FrameTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : unscaledDeltaTime * _timeScale; } }
        public static float time { get { return inFixedStep ? fixedTimeValue : timeValue; } }
        public static float unscaledTime { get { return unscaledValue; } }
        public static float realtimeSinceStartup { get { return unscaledValue; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get { return frames; } }

        internal static void Reset() { timeValue = unscaledValue = fixedTimeValue = 0f; frames = 0; _timeScale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false; }
    }
}
