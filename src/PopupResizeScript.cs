/*
 * Keeps this widget as wide as the widest of a list of widgets by anchoring its left and right
 * edges to that widget each frame. ExecuteInEditMode means this also happens in the editor.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class PopupResizeScript : MonoBehaviour
{
    [SerializeField]
    private UIWidget[] uiWidgets;

    UIWidget yourWidget;
    UIWidget widestWidget;

    void Start()
    {
        yourWidget = GetComponent<UIWidget>();
        widestWidget = yourWidget;
    }

    void Update()
    {
        // A missing list turns the script off for good, so Update stops running.
        if (uiWidgets == null)
        {
            enabled = false;
        }

        else
        {
            for (int i = 0; i < uiWidgets.Length; ++i)
            {
                // The widest widget only ever changes to a wider one, so if the current widest
                // later shrinks, a narrower widget is never picked back.
                if (widestWidget.width < uiWidgets[i].width)
                {
                    widestWidget = uiWidgets[i];
                }
            }

            if (yourWidget != widestWidget)
            {
                yourWidget.leftAnchor.target = widestWidget.cachedTransform;
                yourWidget.leftAnchor.absolute = 0;

                yourWidget.rightAnchor.target = widestWidget.cachedTransform;
                yourWidget.rightAnchor.absolute = 0;

                yourWidget.ResetAnchors();
                yourWidget.UpdateAnchors();
            }
        }
    }
}
