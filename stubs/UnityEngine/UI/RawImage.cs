// Stand-in for UnityEngine.UI.RawImage (Unity UI): a texture element; keeps the texture as set.
namespace UnityEngine.UI {
    public class RawImage : MaskableGraphic {
        public Texture texture { get; set; }
    }
}
