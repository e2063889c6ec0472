using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named label styles (a colour tint each), shared by the cells that colour their labels.
/// </summary>
public class UILabelStylesData : MonoBehaviour
{
    [Serializable]
    public class ColorAndEffectsStyle
    {
        public string Name;
        public Color ColorTint = Color.white;
    }

    [SerializeField] private List<ColorAndEffectsStyle> _styles = new List<ColorAndEffectsStyle>();

    /// <summary>
    /// A name with no style gets the plain one: white.
    /// </summary>
    public ColorAndEffectsStyle GetColorAndEffectsStyle(string styleName)
    {
        return _styles.Find(s => s.Name == styleName) ?? new ColorAndEffectsStyle { Name = styleName };
    }
}
