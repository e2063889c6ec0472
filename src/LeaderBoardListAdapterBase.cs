/*
 * Supplies leaderboard cells to a scroll view: the first time, it creates a cell from the prefab
 * named by the data item, and later it reuses the cell held by an existing container. On every
 * call it sizes the cell to the width of the scroll view's root panel, binds the data and then
 * measures the container from the cell's base widget. Because measuring comes after binding, the
 * reported size reflects anything the binding changed.
 */
using System.Collections.Generic;
using Seltalio.Common.UI;
using UnityEngine;

public class LeaderBoardListAdapterBase : ListAdapter<LeaderBoardCellBase.LeaderBoardCellBaseData>
{
    private readonly ScrollView _scrollView;
    private class MyContainer : Container
    {
        public MyContainer(GameObject model) : base(model) { }

        /// <summary>
        /// Takes the size from the cell's base widget instead of from the model's bounds; a model
        /// without a leaderboard cell measures as 0 by 0.
        /// </summary>
        public override void Measure(bool includeInactive = true)
        {
            var leaderboardCell = model.GetComponent<LeaderBoardCellBase>();
            if (leaderboardCell != null)
            {
                var widget = leaderboardCell.BaseWidget;
                width = widget.width;
                height = widget.height;
            }
            else
            {
                width = 0;
                height = 0;
            }
        }
    }

    public LeaderBoardListAdapterBase(List<LeaderBoardCellBase.LeaderBoardCellBaseData> dataList, ScrollView scrollView) : base(dataList)
    {
        _scrollView = scrollView;
    }

    public List<LeaderBoardCellBase.LeaderBoardCellBaseData> DataList
    {
        get { return _dataList; }
    }

    public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
    {
        var item = GetItem(dataIndex);
        LeaderBoardCellBase leaderBoardCellBase;
        // A new container stores its cell component in the tag so that the reuse branch can get it
        // with a cast. Init runs only in this branch, once per container.
        if (container == null)
        {
            container = new MyContainer(item.prefab.gameObject);
            leaderBoardCellBase = container.model.GetComponent<LeaderBoardCellBase>();
            container.onRecycleContainer = leaderBoardCellBase.OnRecycle;
            leaderBoardCellBase.BaseWidget.width = (int)_scrollView.rootPanel.width;
            leaderBoardCellBase.Init(_scrollView);
            container.tag = leaderBoardCellBase;
        }
        else
        {
            leaderBoardCellBase = (LeaderBoardCellBase)container.tag;
            // The width is set again on reuse, before binding, so each bind lays out against the
            // current panel width.
            leaderBoardCellBase.BaseWidget.width = (int)_scrollView.rootPanel.width;
        }
        leaderBoardCellBase.SetCell(item, isMeasurePass);
        container.Measure(false);
        
        return container;
    }
}
