// Stand-in for UnityEngine.UI.Image (Unity UI): a sprite element; keeps sprite, type and fill amount
// (0..1) as set; SetNativeSize sizes the rect to the sprite.
namespace UnityEngine.UI {
    public class Image : MaskableGraphic {
        public enum Type { Tiled = 2, Filled = 3 }

        Sprite _sprite;
        float _fillAmount = 1f;

        public Sprite sprite { get { return _sprite; } set { if (_sprite != value) { _sprite = value; SetVerticesDirty(); } } }
        public Type type { get; set; }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }

        public void SetNativeSize() {
            if (sprite == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }
}
