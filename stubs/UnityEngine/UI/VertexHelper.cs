// Stand-in for UnityEngine.UI.VertexHelper and UnityEngine.UIVertex (Unity UI): the vertices and
// triangles of a UI element's geometry, as the mesh effects read and change them.
using System.Collections.Generic;

namespace UnityEngine {
    public struct UIVertex {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
    }
}

namespace UnityEngine.UI {
    public class VertexHelper {
        readonly List<UIVertex> _vertices = new List<UIVertex>();
        readonly List<int> _indices = new List<int>();

        public int currentVertCount { get { return _vertices.Count; } }

        public void Clear() { _vertices.Clear(); _indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = _vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { _vertices[i] = vertex; }
        public void AddVert(UIVertex v) { _vertices.Add(v); }
        public void AddTriangle(int idx0, int idx1, int idx2) { _indices.Add(idx0); _indices.Add(idx1); _indices.Add(idx2); }

        /// <summary>The triangles as a list of three vertices each.</summary>
        public void GetUIVertexStream(List<UIVertex> stream) {
            stream.Clear();
            foreach (int i in _indices) stream.Add(_vertices[i]);
        }

        /// <summary>Adds each three vertices of the list as a triangle.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts) {
            int first = _vertices.Count;
            _vertices.AddRange(verts);
            for (int i = 0; i + 2 < verts.Count; i += 3) AddTriangle(first + i, first + i + 1, first + i + 2);
        }
    }
}
