using System;
using UI;
using UnityEngine;

/// <summary>
/// A cell of a leaderboard list. Its data names the prefab it is drawn with, so one list can mix
/// cell kinds; a drag or press on the cell moves the list it is in.
/// </summary>
public abstract class LeaderBoardCellBase : MonoBehaviour
{
    public class LeaderBoardCellBaseData
    {
        public LeaderBoardCellBase prefab;
    }

    [SerializeField] private UIWidget _baseWidget;
    [SerializeField] protected UILabel _nameLbl;

    /// <summary>
    /// Sizes the cell in the list.
    /// </summary>
    public UIWidget BaseWidget
    {
        get { return _baseWidget; }
    }

    public virtual void Init(ScrollView scrollView)
    {
        UIEventListener.Get(BaseWidget.cachedGameObject).onDrag += (go, delta) => scrollView.uiScrollView.Drag();
        UIEventListener.Get(BaseWidget.cachedGameObject).onPress += (go, pressed) => scrollView.uiScrollView.Press(pressed);
    }

    public abstract void SetCell(LeaderBoardCellBaseData data, bool measurePass);

    /// <summary>
    /// Draws the cell again from the data it was last given.
    /// </summary>
    public abstract void Refresh();

    /// <summary>
    /// Called when the list takes the cell back for other data.
    /// </summary>
    public virtual void OnRecycle()
    {
    }
}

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
