// Stand-in for UnityEngine.Camera and UnityEngine.Gizmos (Unity engine). A camera draws nothing; its
// conversions between world, viewport and screen points are the real projection maths (perspective or
// orthographic, looking along its transform's forward, full-screen viewport, scale ignored).
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public int cullingMask { get; set; } = -1;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        static Camera[] Enabled() { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
        static Camera _main;
        static int _mainFrame = -1;
        /// <summary>The first enabled camera tagged "MainCamera", or null; once found, kept for the rest of
        /// the frame while it stays so (the HUD asks for it once a unit a frame).</summary>
        public static Camera main {
            get {
                if (_mainFrame == Time.frameCount && _main && _main.enabled && _main.gameObject.activeInHierarchy && _main.CompareTag("MainCamera")) return _main;
                _mainFrame = Time.frameCount;
                return _main = Enabled().FirstOrDefault(c => c.CompareTag("MainCamera"));
            }
        }

        /// <summary>Half the height of the view at that distance in front of the camera.</summary>
        float HalfHeight(float distance) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance; }

        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(v.z);
            return new Vector3(v.x / (2f * h * aspect) + 0.5f, v.y / (2f * h) + 0.5f, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position) {
            float h = HalfHeight(position.z);
            Vector3 v = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * v;
        }
        public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z); }
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ScreenPointToRay(Vector3 position) {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }
    }

    /// <summary>Editor drawing aids: nothing is drawn.</summary>
    public static class Gizmos {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
