// Stand-in for Unity's colliders and Rigidbody (Unity engine): Collider, BoxCollider, SphereCollider,
// Rigidbody. A collider is a world-space box or sphere (rotation ignored; size scaled by the
// transform's lossyScale) that Physics tests for triggers, overlaps and rays. A plain Collider is a
// point. The Rigidbody is a plain holder: nothing falls or collides, it only marks a moving body.
namespace UnityEngine {
    public class Collider : Component {
        bool _enabled = true;
        bool _isTrigger;

        public Collider() { Physics.Register(this); }

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }
        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody { get { return owner != null ? owner.GetComponentInParent<Rigidbody>() : null; } }

        internal bool Live { get { return this && _enabled && owner != null && !owner.isAsset && owner.activeInHierarchy; } }

        /// <summary>A box of these half-extents with its edges rounded by the radius: a box has radius 0, a sphere extents 0.</summary>
        internal struct Shape {
            public Vector3 center, extents;
            public float radius;
        }
        internal virtual Shape GetShape() { return new Shape { center = transform.position }; }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class BoxCollider : Collider {
        Vector3 _center;
        Vector3 _size = Vector3.one;
        public Vector3 size { get { return _size; } set { _size = value; } }
        internal override Shape GetShape() {
            return new Shape { center = transform.TransformPoint(_center), extents = Abs(Vector3.Scale(_size, transform.lossyScale)) * 0.5f };
        }
    }

    public class SphereCollider : Collider {
        Vector3 _center;
        float _radius = 0.5f;
        internal override Shape GetShape() {
            Vector3 s = Abs(transform.lossyScale);
            return new Shape { center = transform.TransformPoint(_center), radius = _radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)) };
        }
    }

    public class Rigidbody : Component {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }
}
