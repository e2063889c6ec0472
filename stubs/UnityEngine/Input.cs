// Stand-in for UnityEngine.Input (Unity engine): no device; the Player presses a key for one frame
// (`key NAME`) and places the pointer on the object it taps or drags.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode {
        Escape = 27, Space = 32,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        L = 108,
        Mouse0 = 323
    }

    public static class Input {
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>(), _held = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>(), _releaseNext = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        /// <summary>The key is down in the next frame; a keyboard key is released after that frame, a
        /// mouse button when Release is called.</summary>
        public static void Press(KeyCode key) {
            _down.Add(key);
            _held.Add(key);
            if (key < KeyCode.Mouse0) _releaseNext.Add(key);
        }
        public static void Release(KeyCode key) { if (_held.Remove(key)) _up.Add(key); }

        internal static void EndFrame() {
            _down.Clear();
            _up.Clear();
            foreach (KeyCode k in _releaseNext) { _held.Remove(k); _up.Add(k); }
            _releaseNext.Clear();
        }
        internal static void Reset() { _down.Clear(); _held.Clear(); _up.Clear(); _releaseNext.Clear(); mousePosition = Vector3.zero; }
    }
}
