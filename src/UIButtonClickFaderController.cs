/*
 * Darkens this object's Image while a pointer is held on it, and restores the colour captured in
 * Awake when the pointer is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButtonClickFaderController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Image image;

    private Color defaultColor;

    private void Awake()
    {
        image = GetComponent<Image>();
        if (image != null)
        {
            defaultColor = image.color;
        }
    }

#region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        // Color.grey is (0.5, 0.5, 0.5, 1), so white becomes (0.5, 0.5, 0.5, 1) and alpha is kept.
        image.color = defaultColor * Color.grey;
    }

#endregion

#region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        image.color = defaultColor;
    }

#endregion
}
