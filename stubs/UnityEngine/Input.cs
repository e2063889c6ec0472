// Stand-in for UnityEngine.Input (Unity engine): no device; the Player presses a key for one frame
// (`key NAME`) and places the pointer on the object it taps or drags.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input {
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>(), _held = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>(), _releaseNext = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }

        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKey(KeyCode key) { return _held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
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
