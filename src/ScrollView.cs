using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list over an NGUI UIScrollView: the adapter's items, each in a container under the root panel,
/// laid out one after the other along the scroll direction (down, or right for a horizontal
/// UIScrollView). When the list is laid out again, an item keeps its container; a new item gets a
/// new one from the adapter, and the containers of items no longer listed are destroyed.
/// </summary>
public class ScrollView : MonoBehaviour
{
    public UIPanel rootPanel;

    private UIScrollView _uiScrollView;
    private AbstractListAdapter _adapter;
    private readonly List<Container> _active = new List<Container>();
    private readonly List<Container> _recycled = new List<Container>();

    public Transform rootPanelTransform
    {
        get { return rootPanel.transform; }
    }

    /// <summary>
    /// The root panel's UIScrollView; a panel without one gets a vertical one.
    /// </summary>
    public UIScrollView uiScrollView
    {
        get
        {
            if (_uiScrollView == null)
            {
                _uiScrollView = rootPanel.GetComponent<UIScrollView>();
                if (_uiScrollView == null)
                {
                    _uiScrollView = rootPanel.gameObject.AddComponent<UIScrollView>();
                    _uiScrollView.movement = UIScrollView.Movement.Vertical;
                }
            }
            return _uiScrollView;
        }
    }

    private bool Vertical
    {
        get { return uiScrollView.movement != UIScrollView.Movement.Horizontal; }
    }

    public void SetAdapter(AbstractListAdapter adapter)
    {
        _adapter = adapter;
        adapter.scrollView = this;
        Layout();
    }

    public List<Container> GetActiveContainers()
    {
        return _active;
    }

    /// <summary>
    /// Lays the list out again from the adapter and scrolls the item at index to the pivot of the
    /// view, moved by offset towards the list's end.
    /// </summary>
    public void SetSelection(int index, ContainerPivot pivot, float offset = 0f)
    {
        Layout();
        Container item = _active.Find(c => c.dataIndex == Mathf.Max(index, 0));
        if (item == null)
        {
            ScrollTo(0f);
            return;
        }
        float view = Vertical ? rootPanel.height : rootPanel.width;
        switch (pivot)
        {
            case ContainerPivot.Center:
                ScrollTo((item.top + item.bottom - view) * 0.5f - offset);
                break;
            case ContainerPivot.BottomRight:
                ScrollTo(item.bottom - view - offset);
                break;
            default:
                ScrollTo(item.top - offset);
                break;
        }
    }

    private void Layout()
    {
        foreach (Container c in _active)
        {
            c.onRecycleContainer.SafeInvoke();
            c.model.SetActive(false);
            _recycled.Add(c);
        }
        _active.Clear();
        int count = _adapter != null ? _adapter.GetCount() : 0;
        float position = 0f;
        for (int i = 0; i < count; i++)
        {
            int type = _adapter.GetModelType(i);
            object item = _adapter.GetItemObject(i);
            Container reused = _recycled.Find(c => c.modelType == type && Equals(c.item, item));
            _recycled.Remove(reused);
            // A cell is given its item while active, as its coroutines need.
            if (reused != null)
            {
                reused.model.SetActive(true);
            }
            Container container = _adapter.GetContainer(reused, i);
            if (container == null)
            {
                continue;
            }
            container.modelType = type;
            container.item = item;
            container.dataIndex = i;
            if (container.modelTransform.parent != rootPanelTransform)
            {
                container.modelTransform.SetParent(rootPanelTransform, false);
                container.model.SetLayerRecursively(rootPanel.gameObject.layer);
            }
            container.model.SetActive(true);
            container.modelTransform.SetAsLastSibling();
            if (!container.isMeasured)
            {
                container.Measure();
            }
            container.top = position;
            container.bottom = position + (Vertical ? container.height : container.width);
            container.modelTransform.localPosition = Vertical ? new Vector3(0f, -container.top, 0f) : new Vector3(container.top, 0f, 0f);
            position = container.bottom;
            _active.Add(container);
        }
        foreach (Container c in _recycled)
        {
            Destroy(c.model);
        }
        _recycled.Clear();
    }

    /// <summary>
    /// Moves the content so that the list's point at distance lies at the view's start; the panel's
    /// clip moves back, as a drag of the UIScrollView does.
    /// </summary>
    private void ScrollTo(float distance)
    {
        Vector3 p = rootPanelTransform.localPosition;
        rootPanelTransform.localPosition = Vertical ? new Vector3(p.x, distance, p.z) : new Vector3(-distance, p.y, p.z);
        rootPanel.clipOffset = Vertical ? new Vector2(rootPanel.clipOffset.x, -distance) : new Vector2(distance, rootPanel.clipOffset.y);
    }
}
