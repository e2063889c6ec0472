/*
 * Builds the tournament leaderboard list and keeps it current. It rebuilds whenever the profile
 * reports a tournament change or a name change. Each rebuild clears the shared cell-data list and
 * adds one header cell, then one cell per player. Each player cell is linked to its neighbours,
 * and the first cell of each same-tier run is marked with where that run ends. The view then
 * scrolls to the active player, or shows the locked overlay when there are no players. Awake must
 * run first, because it creates the adapter that every rebuild notifies.
 */
using System;
using System.Collections.Generic;
using Seltalio.Common.UI;
using UnityEngine;
using JetBrains.Annotations;

public class TournamentContainer : MonoBehaviour {
    [SerializeField] private ScrollView                            _scrollView;
    [SerializeField] private UIPanel                               _scrollPanel;
    [SerializeField] private LeaderBoardCellBase                   _tournamentCellPrefab;
    [SerializeField] private LeaderBoardCellBase                   _tournamentCellTopPrefab;
    [SerializeField] private UILabel                               _tournamentLockedTitle;
    [SerializeField] private UILabel                               _tournamentLockedDescription;
    [SerializeField] private GameObject                            _lockedOverlay;

    private TournamentListAdapter                                  _adapter;

    /// <summary>
    /// The adapter holds this same list instance, so rebuilds must change it in place with Clear
    /// and Add and never reassign it.
    /// </summary>
    private List<LeaderBoardCellBase.LeaderBoardCellBaseData>      _contentList{ get; set; } = new List<LeaderBoardCellBase.LeaderBoardCellBaseData>();

    public event Action OnRewardButtonPressed;
    
    [UsedImplicitly]
    private void Awake() {
        _tournamentLockedTitle.text       = Strings.Get( StringID.TOURNAMENT_LOCKED_TITLE );
        _tournamentLockedDescription.text = Strings.Get( StringID.TOURNAMENT_LOCKED_DESCRIPTION );

        // Both handlers are removed in OnDestroy, so a destroyed container is not left subscribed
        // to the long-lived profile.
        GameManager.instance.PlayerProfile.OnTournamentChanged += UpdateScrollData;
        GameManager.instance.PlayerProfile.OnNameChanged       += UpdateYourNameData;
        
        _scrollView.rootPanel.UpdateAnchors();

        _adapter = new TournamentListAdapter( _contentList, _scrollView );
        _scrollView.SetAdapter( _adapter );
    }

    [UsedImplicitly]
    private void OnDestroy() {
        GameManager.instance.PlayerProfile.OnTournamentChanged -= UpdateScrollData;
        GameManager.instance.PlayerProfile.OnNameChanged       -= UpdateYourNameData;
    }

    private void RewardButtoPressedListener() {
        OnRewardButtonPressed.SafeInvoke();
    }

    /// <summary>
    /// The new name is ignored; the whole list is rebuilt from the profile's current tournament.
    /// </summary>
    public void UpdateYourNameData( string name ) {
        UpdateScrollData( GameManager.instance.PlayerProfile.Model.Tournament );
    }

    public void UpdateScrollData( Tournament tournament ) {
        _contentList.Clear();
        // The adapter is told about the emptied list before rebuilding, so an empty tournament
        // leaves it with no rows.
        _adapter.NotifyDataSetChanged( 0 );

        if ( tournament.Players.Count > 0 ) {
            _lockedOverlay.SetActive( false );
            
            _scrollPanel.UpdateAnchors();
            
            TournamentCellTop.TournamentCellTopData topModel = new TournamentCellTop.TournamentCellTopData {
                prefab = _tournamentCellTopPrefab,
                Title = Strings.Get( StringID.TOURNAMENT_POPUP_TOPCELL_TITLE ),
                Edition = tournament.Count+1
            };
            // Each rebuild creates a new header model, so this handler is attached once per model.
            topModel.OnButtonPressed += RewardButtoPressedListener;
            _contentList.Add( topModel );

            // Placements are 1-based and equal each player's index in _contentList, because the
            // header occupies index 0.
            int position = 1;
            
            TournamentCell.TournamentCellData endOfPlacementsCell = null;
            TournamentCell.TournamentCellData aboveCell           = null;

            foreach ( TournamenPlayer p in tournament.Players ) {
                TournamentCell.TournamentCellData playerPlacement = new TournamentCell.TournamentCellData {
                    prefab                   = _tournamentCellPrefab,
                    tournamenPlayer          = p,
                    TournamentPlacement      = position,
                    AboveCellTournamenPlayer = aboveCell?.tournamenPlayer
                };

                // This back-fills the previous cell's below-neighbour, so each cell knows both the
                // players next to it.
                if ( aboveCell != null ) {
                    aboveCell.BelowCellTournamenPlayer = playerPlacement.tournamenPlayer;
                }

                aboveCell = playerPlacement;

                // Only the first cell of each same-tier run gets an end placement. For tiers A, A,
                // B, p1 becomes the marker. At p3 the tier changes, so p1 is set to 3-1=2 and p3
                // becomes the marker.
                if ( endOfPlacementsCell != null &&
                     endOfPlacementsCell.tournamenPlayer.Rank.Tier != playerPlacement.tournamenPlayer.Rank.Tier ) {
                    endOfPlacementsCell.TournamentEndPlacementForSameRankPlayers = position - 1;
                    endOfPlacementsCell = playerPlacement;
                } else if ( endOfPlacementsCell == null ) {
                    endOfPlacementsCell = playerPlacement;
                }
                
                _contentList.Add( playerPlacement );

                position++;
            }
            
            // The last run is closed here. In the A, A, B example, position is 4 after the loop,
            // so p3 gets 3.
            if ( endOfPlacementsCell != null )
                endOfPlacementsCell.TournamentEndPlacementForSameRankPlayers = position - 1;
            
            // FindIndex returns -1 when no active player is present; the clamp turns that into 0,
            // the header cell.
            int activePlayerIndex = Mathf.Clamp( _contentList.FindIndex( x => x is TournamentCell.TournamentCellData data && data.tournamenPlayer.playerType == TournamenPlayer.PlayerType.ActivePlayer ),
                                                 0, int.MaxValue );

            // The offset is half the clip region's w minus half the player cell height, and it is
            // passed to SetSelection with the row index.
            float yOffset = _scrollView.rootPanel.baseClipRegion.w * 0.5f - _tournamentCellPrefab.BaseWidget.height * 0.5f;
            
            _scrollView.SetSelection( activePlayerIndex, ContainerPivot.None, yOffset );
        } else {
            _lockedOverlay.SetActive( true );
        }
    }

    public class TournamentListAdapter : LeaderBoardListAdapterBase {
        public TournamentListAdapter( List<LeaderBoardCellBase.LeaderBoardCellBaseData> tournamentList,
                                      ScrollView                              tournamentScroll ) : base( tournamentList, tournamentScroll ) { }

        /// <summary>
        /// Player cells and any unrecognised data map to view type 0; only the header maps to 1.
        /// </summary>
        public override int GetModelType( int index ) {
            LeaderBoardCellBase.LeaderBoardCellBaseData item = GetItem( index );

            if ( item is TournamentCell.TournamentCellData ) {
                return 0;
            } else if ( item is TournamentCellTop.TournamentCellTopData ) {
                return 1;
            }

            return 0;
        }
    }
}
