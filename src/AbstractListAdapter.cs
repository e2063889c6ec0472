/// <summary>
/// Gives a ScrollView its items: how many, the model type of each (containers are reused between
/// items of one type) and the container that shows one.
/// </summary>
public abstract class AbstractListAdapter
{
    /// <summary>
    /// The list this adapter was set on.
    /// </summary>
    internal ScrollView scrollView;

    public abstract int GetCount();

    /// <summary>
    /// Fills container (a reused one, or null to make a new one) with the item at dataIndex.
    /// </summary>
    public abstract Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false);

    public virtual int GetModelType(int dataIndex)
    {
        return 0;
    }

    /// <summary>
    /// The item at dataIndex, which a container keeps while the list shows it.
    /// </summary>
    public virtual object GetItemObject(int dataIndex)
    {
        return null;
    }
}
