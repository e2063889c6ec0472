// Stand-in for UnityEngine.UI.BaseMeshEffect, Shadow and Outline (Unity UI): effects that change a
// graphic's geometry when it is rebuilt (Graphic.Rebuild). Shadow adds a copy of the triangles in
// effectColor moved by effectDistance under them; Outline four, one to each corner.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public abstract class BaseMeshEffect : UIBehaviour {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }

        protected override void OnEnable() { Dirty(); }
        protected override void OnDisable() { Dirty(); }
        void Dirty() { Graphic g = graphic; if (g != null) g.SetVerticesDirty(); }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);

        internal virtual Vector2[] Offsets() { return new[] { effectDistance }; }

        public override void ModifyMesh(VertexHelper vh) {
            if (!IsActive()) return;
            List<UIVertex> verts = new List<UIVertex>(), result = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            foreach (Vector2 offset in Offsets())
                foreach (UIVertex v in verts) {
                    UIVertex s = v;
                    s.position += (Vector3)offset;
                    s.color = new Color(effectColor.r, effectColor.g, effectColor.b, effectColor.a * v.color.a / 255f);
                    result.Add(s);
                }
            result.AddRange(verts);
            vh.Clear();
            vh.AddUIVertexTriangleStream(result);
        }
    }

    public class Outline : Shadow {
        internal override Vector2[] Offsets() {
            Vector2 d = effectDistance;
            return new[] { d, new Vector2(d.x, -d.y), new Vector2(-d.x, d.y), -d };
        }
    }
}
