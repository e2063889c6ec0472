using UnityEngine;

/// <summary>
/// While enabled, gives its widget the size of the parent's widget.
/// </summary>
public class ResizeToParrent : MonoBehaviour
{
    private void Update()
    {
        UIWidget widget = GetComponent<UIWidget>();
        UIWidget parent = transform.parent != null ? transform.parent.GetComponent<UIWidget>() : null;
        if (widget != null && parent != null)
        {
            widget.width = parent.width;
            widget.height = parent.height;
        }
    }
}
