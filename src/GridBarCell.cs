/*
 * One gauge segment in a horizontal bar, sized to an equal share of the bar's width and drawn full
 * or empty by its index.
 */
using UnityEngine;

public class GridBarCell : MonoBehaviour
{
    [SerializeField]
    private UIWidget _widget;
    [SerializeField]
    private UISprite _background;

    public void Init(UIWidget uiWidget, int MaxElements)
    {
        // Integer division: width 100 over 3 elements gives 33 per segment.
        _widget.width = uiWidget.width / MaxElements;
        _background.UpdateAnchors();
        _widget.height = uiWidget.height;
    }

    /// <summary>
    /// An index below current is full; an index below MaxElements or MaxUnlockable but not below
    /// current is empty; any other index keeps its sprite.
    /// </summary>
    public void SetCell(int index , GridBarCellAdapterObject overviewObject)
    {
        if (index < overviewObject.MaxElements)
        {
            _background.spriteName = "gauge_empty";
        }
        if (index < overviewObject.MaxUnlockable) {
            _background.spriteName = "gauge_empty";
        }
        if (index < overviewObject.current)
        {
            _background.spriteName = "gauge_full";
        }
        _background.UpdateAnchors();
    }


    public class GridBarCellAdapterObject
    {
        public int MaxUnlockable;
        public int current;
        public int MaxElements = 1;
    }
}
