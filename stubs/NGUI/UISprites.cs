// Stand-in for NGUI's sprite widgets (NGUI, the UI kit): UIBasicSprite (fill amount), UISprite (an
// atlas sprite by name), UI2DSprite (a Unity Sprite) and UITexture (a texture and its UV rectangle).
// The values are kept as set; nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget {
    float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite {
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UI2DSprite : UIBasicSprite {
    [SerializeField] Sprite mSprite;

    public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

public class UITexture : UIBasicSprite {
    [SerializeField] Texture mTexture;
    Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public Rect uvRect { get { return mRect; } set { mRect = value; } }
}
