using System;
using System.Collections.Generic;
using Seltalio.Common.UI;
using UnityEngine;

/// <summary>
/// A leaderboard tab (world or country): a header cell with the player's own standing, then one row
/// per listed player, the player's own row highlighted. Each time the tab is shown it lists the board
/// the profile holds, asks for a fresh one and lists that when it comes.
/// </summary>
public class LeaderBoardContainer : MonoBehaviour
{
    [SerializeField] private ScrollView _scrollView;
    [SerializeField] private LeaderBoardCellBase _cellPrefab;
    [SerializeField] private LeaderBoardCellBase _cellTopPrefab;

    private readonly List<LeaderBoardCellBase.LeaderBoardCellBaseData> _contentList = new List<LeaderBoardCellBase.LeaderBoardCellBaseData>();
    private LeaderBoardListAdapterBase _adapter;

    private Func<LeaderBoard> _getLeaderBoard;
    private Action<Action<DownloadResult, LeaderBoard>> _refreshLeaderBoard;
    private string _description;

    /// <summary>
    /// The player's standing last listed, so the header can fade in what changed since.
    /// </summary>
    private LeaderBoardPlayer _shownYou;

    /// <summary>
    /// getLeaderBoard gives the board the profile holds; refreshLeaderBoard downloads a fresh one and
    /// hands it to its callback. The description is the header's text for this board.
    /// </summary>
    public void SetUp(Func<LeaderBoard> getLeaderBoard, Action<Action<DownloadResult, LeaderBoard>> refreshLeaderBoard, string description)
    {
        _getLeaderBoard = getLeaderBoard;
        _refreshLeaderBoard = refreshLeaderBoard;
        _description = description;
    }

    /// <summary>
    /// The tab group's switch for this tab: shown, the tab lists the held board and refreshes it.
    /// </summary>
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
        if (!active)
        {
            return;
        }
        SetListContent(_getLeaderBoard());
        _refreshLeaderBoard((result, leaderBoard) =>
        {
            // A download that ends after the tab was left is listed the next time it is shown.
            if (this != null && gameObject.activeInHierarchy && result == DownloadResult.Success)
            {
                SetListContent(leaderBoard);
            }
        });
    }

    private void SetListContent(LeaderBoard leaderBoard)
    {
        if (_adapter == null)
        {
            _scrollView.rootPanel.UpdateAnchors();
            _adapter = new LeaderBoardListAdapterBase(_contentList, _scrollView);
            _scrollView.SetAdapter(_adapter);
        }
        _contentList.Clear();
        _contentList.Add(new LeaderBoardCellTop.LeaderBoardCellTopData
        {
            prefab = _cellTopPrefab,
            title = string.Empty,
            description = _description,
            player = leaderBoard.you,
            oldPlayer = _shownYou
        });
        _shownYou = leaderBoard.you;
        int yourIndex = 0;
        foreach (LeaderBoardPlayer player in leaderBoard.Players)
        {
            bool you = leaderBoard.you.Rank >= 0 && player.Rank == leaderBoard.you.Rank && player.name == leaderBoard.you.name;
            if (you)
            {
                yourIndex = _contentList.Count;
            }
            _contentList.Add(new LeaderBoardCell.LeaderBoardCellData { prefab = _cellPrefab, player = player, highlightEnabled = you });
        }
        _adapter.NotifyDataSetChanged(0);
        // The player's row (else the header) is centred in the clip region.
        float offset = _scrollView.rootPanel.baseClipRegion.w * 0.5f - _cellPrefab.BaseWidget.height * 0.5f;
        _scrollView.SetSelection(yourIndex, ContainerPivot.None, offset);
    }
}
