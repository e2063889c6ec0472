using System.Collections.Generic;

/// <summary>
/// An adapter over a list that its owner changes in place.
/// </summary>
public abstract class ListAdapter<T> : AbstractListAdapter
{
    protected List<T> _dataList;

    protected ListAdapter(List<T> dataList)
    {
        _dataList = dataList;
    }

    public override int GetCount()
    {
        return _dataList.Count;
    }

    public T GetItem(int index)
    {
        return _dataList[index];
    }

    public override object GetItemObject(int dataIndex)
    {
        return _dataList[dataIndex];
    }

    /// <summary>
    /// Lays the list out again after its data changed, from the item at index.
    /// </summary>
    public void NotifyDataSetChanged(int index)
    {
        if (scrollView != null)
        {
            scrollView.SetSelection(index, ContainerPivot.Top);
        }
    }
}
