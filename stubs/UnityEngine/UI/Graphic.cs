// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic and CanvasUpdate (Unity UI): the base of the
// drawn UI elements; keeps colour, material and raycast target as set. Nothing is drawn: a rebuild
// for PreRender makes the element's geometry (a quad over its rect) and runs its mesh effects on it.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public enum CanvasUpdate { Prelayout = 0, PreRender = 3 }

    public abstract class Graphic : UIBehaviour {
        static Material _defaultMaterial;
        Material _material;
        Color _color = Color.white;
        bool _verticesDirty = true;

        public static Material defaultGraphicMaterial {
            get { if (_defaultMaterial == null) _defaultMaterial = new Material(Shader.Find("UI/Default")); return _defaultMaterial; }
        }

        /// <summary>The material set, or the default UI material when none is (as in Unity).</summary>
        public virtual Material material { get { return _material != null ? _material : defaultGraphicMaterial; } set { _material = value; } }
        public virtual Material materialForRendering { get { return material; } }
        public virtual Color color { get { return _color; } set { if (_color != value) { _color = value; SetVerticesDirty(); } } }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        internal void SetVerticesDirty() { _verticesDirty = true; }

        public virtual void Rebuild(CanvasUpdate update) {
            if (update != CanvasUpdate.PreRender || !_verticesDirty) return;
            _verticesDirty = false;
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            List<BaseMeshEffect> effects = new List<BaseMeshEffect>();
            GetComponents(effects);
            foreach (BaseMeshEffect effect in effects) if (effect.isActiveAndEnabled) effect.ModifyMesh(vh);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh) {
            Rect r = rectTransform.rect;
            vh.Clear();
            foreach (Vector2 uv in new[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) })
                vh.AddVert(new UIVertex { position = new Vector2(r.x + uv.x * r.width, r.y + uv.y * r.height), color = color, uv0 = uv });
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }

    public abstract class MaskableGraphic : Graphic { }
}
