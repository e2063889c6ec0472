// Stand-in for Unity's art assets (Unity engine): Material (keeps every value set on it, by name or
// Shader.PropertyToID), Shader, Texture, Texture2D, Sprite, Font and Mesh. There is no art: these are
// plain holders, nothing is drawn; a missing asset is a blank one (see Headless/Placeholders).
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class Shader : Object {
        static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        static readonly List<string> _names = new List<string>();

        Shader() { }

        /// <summary>Every shader name is known (there is no art to miss); one object a name.</summary>
        public static Shader Find(string name) {
            if (!_found.TryGetValue(name, out Shader s) || !s) _found[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name) {
            if (!_ids.TryGetValue(name, out int id)) { id = _names.Count; _ids[name] = id; _names.Add(name); }
            return id;
        }
        internal static string NameOf(int id) { return id >= 0 && id < _names.Count ? _names[id] : "#" + id; }
    }

    public class Material : Object {
        Dictionary<string, object> _values = new Dictionary<string, object>();
        int _renderQueue = -1;
        internal Renderer owner; // the renderer whose own copy this is (Renderer.material)

        Material() { name = ""; }
        public Material(Shader shader) : this() { this.shader = shader; }
        public Material(Material source) {
            shader = source.shader;
            name = source.name;
            _values = new Dictionary<string, object>(source._values);
            _renderQueue = source._renderQueue;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        /// <summary>-1 (the default) means the shader's queue, 2000 (geometry) for every shader here.</summary>
        public int renderQueue { get { return _renderQueue < 0 ? 2000 : _renderQueue; } set { _renderQueue = value; } }

        public void SetFloat(string name, float value) { _values[name] = value; }
        public float GetFloat(string name) { return _values.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        public void SetColor(string name, Color value) { _values[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.NameOf(nameID), value); }
        public Color GetColor(string name) {
            if (!_values.TryGetValue(name, out object v)) return default(Color);
            return v is Vector4 q ? new Color(q.x, q.y, q.z, q.w) : v is Color c ? c : default(Color);
        }

        public void SetVector(string name, Vector4 value) { _values[name] = value; }

        public void SetTexture(string name, Texture value) { _values[name] = value; }
        public Texture GetTexture(string name) { return _values.TryGetValue(name, out object v) ? v as Texture : null; }

        public void SetTextureOffset(string name, Vector2 value) { _values[name + "_ST"] = value; }
        public Vector2 GetTextureOffset(string name) { return _values.TryGetValue(name + "_ST", out object v) && v is Vector2 o ? o : Vector2.zero; }

        internal override Object ShallowCopy() {
            Material m = (Material)base.ShallowCopy();
            m._values = new Dictionary<string, object>(_values);
            m.owner = null;
            return m;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public sealed class Sprite : Object {
        public Sprite() { }
        public Rect rect { get; }
    }

    public sealed class Font : Object {
        public delegate void FontTextureRebuildCallback();
        /// <summary>Never raised: no glyph atlas is ever rebuilt here.</summary>
        public event FontTextureRebuildCallback textureRebuildCallback;
    }

    public enum MeshTopology { Triangles = 0 }

    /// <summary>Geometry arrays; like Unity, the getters and setters copy.</summary>
    public sealed class Mesh : Object {
        Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
        Vector2[] _uv = new Vector2[0], _uv2 = new Vector2[0];
        int[] _indices = new int[0];
        MeshTopology _topology;
        internal MeshFilter owner; // the filter whose own copy this is (MeshFilter.mesh)

        public Mesh() { name = ""; }

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public Vector3[] vertices { get { return Copy(_vertices); } set { _vertices = Copy(value); } }
        public Vector3[] normals { get { return Copy(_normals); } set { _normals = Copy(value); } }
        public Vector2[] uv { get { return Copy(_uv); } set { _uv = Copy(value); } }
        public Vector2[] uv2 { get { return Copy(_uv2); } set { _uv2 = Copy(value); } }
        public int[] triangles {
            get { return _topology == MeshTopology.Triangles ? Copy(_indices) : new int[0]; }
            set { SetIndices(value, MeshTopology.Triangles, 0); }
        }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { _indices = Copy(indices); _topology = topology; }
        public int[] GetIndices(int submesh) { return Copy(_indices); }
        public MeshTopology GetTopology(int submesh) { return _topology; }

        internal override Object ShallowCopy() {
            Mesh m = (Mesh)base.ShallowCopy();
            m.owner = null;
            return m;
        }
    }
}
