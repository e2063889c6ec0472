// Stand-in for UnityEngine.RectTransformUtility (Unity engine): maps screen points onto the plane of a
// RectTransform, through the camera's ray, or straight along z with no camera (a screen overlay).
namespace UnityEngine {
    public static class RectTransformUtility {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
            worldPoint = Vector3.zero;
            Vector3 origin = new Vector3(screenPoint.x, screenPoint.y, -100f), direction = Vector3.forward;
            if (cam != null) {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                origin = ray.origin;
                direction = ray.direction;
            }
            Vector3 normal = rect.rotation * Vector3.back;
            float along = Vector3.Dot(direction, normal);
            if (Mathf.Abs(along) < 1e-6f) return false;
            float distance = Vector3.Dot(rect.position - origin, normal) / along;
            if (cam != null && distance < 0f) return false;
            worldPoint = origin + direction * distance;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        /// <summary>The screen point of a world point: the camera's, or its x and y with no camera.</summary>
        internal static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}
