// Stand-in for NGUI's UIProgressBar and UISlider (NGUI, the UI kit): `value` (0..1) and the
// foreground widget, kept as set (nothing is drawn).
using UnityEngine;

public class UIProgressBar : UIWidgetContainer {
    [SerializeField] protected UIWidget mFG;
    float mValue = 1f;

    public UIWidget foregroundWidget { get { return mFG; } set { mFG = value; } }
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }
