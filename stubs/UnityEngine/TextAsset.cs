// Stand-in for UnityEngine.TextAsset (Unity engine): the contents of a data file under Resources.
namespace UnityEngine {
    public class TextAsset : Object {
        readonly byte[] _bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(_bytes); } }
        public override string ToString() { return text; }
    }
}
