// Stand-in for UnityEngine.UI.Text (Unity UI): a label; keeps its text as set (null reads as ""),
// and the best-fit sizes.
namespace UnityEngine.UI {
    public class Text : MaskableGraphic {
        string _text = "";

        public virtual string text { get { return _text; } set { _text = value ?? ""; SetVerticesDirty(); } }
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;

        public void FontTextureChanged() { SetVerticesDirty(); }
    }
}
