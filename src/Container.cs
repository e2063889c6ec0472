using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// One shown item of a ScrollView: a copy of a cell prefab, its size and its place in the list
/// (top and bottom along the scroll direction, from the list's start).
/// </summary>
public class Container
{
    public GameObject model;
    public Transform modelTransform;
    public object tag;
    public int dataIndex;
    public bool isMeasured;
    public float width;
    public float height;
    public float top;
    public float bottom;

    /// <summary>
    /// Runs when the list takes the container back to reuse it for another item.
    /// </summary>
    public Action onRecycleContainer;

    internal int modelType;
    internal object item;

    public Container(GameObject prefab)
    {
        model = Object.Instantiate(prefab);
        model.name = prefab.name;
        model.SetActive(true);
        modelTransform = model.transform;
    }

    /// <summary>
    /// Takes the size of the widgets the model shows.
    /// </summary>
    public virtual void Measure(bool includeInactive = true)
    {
        float left = float.MaxValue, bottomEdge = float.MaxValue, right = float.MinValue, topEdge = float.MinValue;
        foreach (UIWidget widget in model.GetComponentsInChildren<UIWidget>(includeInactive))
        {
            Vector3 p = modelTransform.InverseTransformPoint(widget.transform.position);
            int pivot = (int)widget.pivot;
            float x = p.x - pivot % 3 * 0.5f * widget.width, y = p.y - (1f - pivot / 3 * 0.5f) * widget.height;
            left = Mathf.Min(left, x);
            right = Mathf.Max(right, x + widget.width);
            bottomEdge = Mathf.Min(bottomEdge, y);
            topEdge = Mathf.Max(topEdge, y + widget.height);
        }
        width = left <= right ? right - left : 0f;
        height = bottomEdge <= topEdge ? topEdge - bottomEdge : 0f;
        isMeasured = true;
    }
}
