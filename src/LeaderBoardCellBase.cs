using System;
using UI;
using UnityEngine;

public abstract class LeaderBoardCellBase<T> : LeaderBoardCellBase
    where T : LeaderBoardCellBase.LeaderBoardCellBaseData
{
    /// <summary>
    /// Last data given, kept so Refresh can redraw the cell without new data.
    /// </summary>
    protected T _data { get; set; }

    private bool _measurePass;

    public override void SetCell(LeaderBoardCellBaseData data, bool measurePass)
    {
        // Any exception in the cast or the redraw is swallowed, so a bad data type leaves the cell
        // silent and partly drawn.
        try
        {
            _data = (T)data;
            _measurePass = measurePass;
            Refresh();
        }
        catch (Exception)
        {
        }
    }

    public override void Refresh()
    {
        if (_data != null)
        {
            // Calls the abstract typed overload, not the public one, so no infinite recursion.
            SetCell(_data, _measurePass);
        }
    }

    protected abstract void SetCell(T data, bool measurePass);
}
