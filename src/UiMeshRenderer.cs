using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A widget that shows the 3D models below it inside the NGUI panel: it keeps their renderers and
/// sets shader values on all of them.
/// </summary>
public class UiMeshRenderer : UIWidget
{
    private readonly List<Renderer> _renderers = new List<Renderer>();

    /// <summary>
    /// Takes the renderers below again, after models were added or removed.
    /// </summary>
    public void RefreshRenderers(bool includeInactive = false)
    {
        _renderers.Clear();
        _renderers.AddRange(GetComponentsInChildren<Renderer>(includeInactive));
    }

    public void SetColor(string property, Color value)
    {
        foreach (Renderer r in _renderers)
        {
            if (r != null)
            {
                r.material.SetColor(property, value);
            }
        }
    }

    public void SetFloat(string property, float value)
    {
        foreach (Renderer r in _renderers)
        {
            if (r != null)
            {
                r.material.SetFloat(property, value);
            }
        }
    }
}
