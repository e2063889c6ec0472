// Stand-in for Unity's renderers (Unity engine): Renderer, MeshRenderer, SkinnedMeshRenderer,
// SpriteRenderer, TrailRenderer, LineRenderer, ParticleSystemRenderer and MeshFilter. Plain holders
// of what is set on them; nothing is drawn. A renderer with no material set holds one blank material
// (the art is missing); `material` gives the renderer its own copy on first use, as in Unity.
using System;

namespace UnityEngine {
    public class Renderer : Component {
        bool _enabled = true;
        Material[] _materials;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        Material[] Shared() { return _materials ?? (_materials = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } }); }

        Material Own(int i) {
            Material[] m = Shared();
            if (i >= m.Length || m[i] == null) return null;
            if (!ReferenceEquals(m[i].owner, this)) m[i] = new Material(m[i]) { name = m[i].name + " (Instance)", owner = this };
            return m[i];
        }

        public Material sharedMaterial {
            get { Material[] m = Shared(); return m.Length > 0 ? m[0] : null; }
            set { if (Shared().Length == 0) _materials = new Material[1]; _materials[0] = value; }
        }
        public Material material {
            get { return Own(0); }
            set { sharedMaterial = value; if (value != null) value.owner = this; }
        }
        public Material[] materials {
            get { for (int i = 0; i < Shared().Length; i++) Own(i); return (Material[])_materials.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer {
        Vector3[] _positions = new Vector3[0];
        public void SetVertexCount(int count) { Array.Resize(ref _positions, Mathf.Max(0, count)); }
        public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
    }

    public class MeshFilter : Component {
        Mesh _mesh;
        /// <summary>This filter's own copy of the mesh, made on first use (a new empty mesh if none).</summary>
        public Mesh mesh {
            get {
                if (_mesh == null) _mesh = new Mesh { owner = this };
                else if (!ReferenceEquals(_mesh.owner, this)) {
                    Mesh copy = (Mesh)_mesh.ShallowCopy();
                    copy.name = _mesh.name + " Instance";
                    copy.owner = this;
                    _mesh = copy;
                }
                return _mesh;
            }
            set { _mesh = value; if (value != null) value.owner = this; }
        }
    }
}
