/*
 * Shows a compact tournament list that rebuilds whenever the profile reports a tournament change.
 * Each rebuild puts a spacer entry with an override height first, then one entry per player with a
 * 1-based placement. It shows the empty label when there are no players, then scrolls to the
 * active player's row. The adapter creates a container for each row it needs and caches that row's
 * TournamentCellSmall in the container's tag. Reused containers are only rebound.
 * GetVisiblePlayerCell searches the active containers for the active player's row to return its
 * cell.
 */
using System.Collections.Generic;
using Seltalio.Common.UI;
using UnityEngine;
using JetBrains.Annotations;

public class TournamentContainerSmall : MonoBehaviour {
    private const           int                                               TOP_MARGIN = 15;

    [SerializeField] private ScrollView                                       _listView;
    [SerializeField] private BoxCollider                                      _listCollider;
    [SerializeField] private UIPanel                                          _scrollPanel;
    [SerializeField] private TournamentCellSmall                              _tournamentCellPrefab;
    [SerializeField] private bool                                             _canDisplayDescriptionCell;
    [SerializeField] private UILabel                                          _listEmptyLabel;

    private                  TournamentListAdapter                            _adapter;

    private List<TournamentListAdapter.TournamentCellObject> _contentList { get; set; } = new List<TournamentListAdapter.TournamentCellObject>();

    [UsedImplicitly]
    private void Awake() {
        GameManager.instance.PlayerProfile.OnTournamentChanged += UpdateScrollData;
        _listEmptyLabel.text = Strings.Get( StringID.TOURNAMENT_MIN_1_MATCH_WON_TO_ENTER );
            
        _listView.rootPanel.UpdateAnchors();
            
        _adapter = new TournamentListAdapter( _contentList, _listView, _tournamentCellPrefab.gameObject );
        _listView.SetAdapter( _adapter );
    }

    [UsedImplicitly]
    private void OnDestroy() {
        GameManager.instance.PlayerProfile.OnTournamentChanged -= UpdateScrollData;
    }
    
    public void UpdateScrollData( Tournament tournament ) {
        _listCollider.enabled = false;
        _scrollPanel.UpdateAnchors();
        
        _contentList.Clear();
        // The spacer entry has no player, so player i sits at list index i+1 and every player
        // lookup must skip null players.
        _contentList.Add( new TournamentListAdapter.TournamentCellObject { OverrideHeight = TOP_MARGIN } ); // Top margin

        var players = tournament.Players;

        for ( int i = 0; i < players.Count; i++ ) {
            _contentList.Add( new TournamentListAdapter.TournamentCellObject {
                tournamenPlayer     = players[i],
                TournamentPlacement = i + 1
            } );
        }

        // Only the label is toggled; the spacer entry is always added, so the list is never truly
        // empty.
        _listEmptyLabel.enabled = players.Count == 0;

        // The null check skips the spacer. When no active player exists, -1 is clamped to 0, which
        // selects the spacer.
        int activePlayerIndex = Mathf.Clamp( _contentList.FindIndex( x => x.tournamenPlayer != null && x.tournamenPlayer.playerType == TournamenPlayer.PlayerType.ActivePlayer ),
                                             0, int.MaxValue );
        float yOffset = _listView.rootPanel.baseClipRegion.w * 0.5f - _tournamentCellPrefab.BaseWidget.height * 0.5f;
        
        _listView.SetSelection( activePlayerIndex, ContainerPivot.None, yOffset );
    }

    /// <summary>
    /// Returns null when no active container has the active player's data index, including when
    /// FindIndex gives -1 and no container matches.
    /// </summary>
    public TournamentCellSmall GetVisiblePlayerCell() {
        int index = _adapter.DataList.FindIndex(delegate (TournamentListAdapter.TournamentCellObject x) {
            return x.tournamenPlayer != null && x.tournamenPlayer.playerType == TournamenPlayer.PlayerType.ActivePlayer;
        });        
        Container container = _listView.GetActiveContainers().Find(delegate (Container x) {
            return x.dataIndex == index;
        });
        if (container != null) {
            return (TournamentCellSmall)container.tag;
        }
        return null;
    }

    public class TournamentListAdapter : ListAdapter<TournamentListAdapter.TournamentCellObject> {
        private GameObject   _prefab;
        private ScrollView   _scrollView;

        /// <summary>
        /// Exposes the base adapter's _dataList so the owner can search the rows without keeping
        /// its own reference.
        /// </summary>
        public List<TournamentListAdapter.TournamentCellObject> DataList {
            get {
                return _dataList;
            }
        }

        public TournamentListAdapter( List<TournamentCellObject> tournamentList, ScrollView scrollView, GameObject prefab ) : base( tournamentList ) {
            _prefab = prefab;
            _scrollView = scrollView;
        }

        public override Container GetContainer( Container container, int dataIndex, bool isMeasurePass = false ) {
            var item = GetItem( dataIndex );

            // Setup runs only for a new container: its cell is initialised with the scroll view
            // and stored in tag. Reused containers skip straight to rebinding.
            if ( container == null ) {
                container = new MyContainer( _prefab );
                var cell = container.model.GetComponent< TournamentCellSmall >();
                cell.Init( _scrollView );
                container.tag = cell;
            }
            
            TournamentCellSmall cellSetup = (TournamentCellSmall)container.tag;
            // Every bind passes the row's item to SetCell, so a reused cell shows the current
            // row's data, whether that row is the spacer or a player.
            cellSetup.SetCell( item );

            container.Measure( false );
            return container;
        }

        public class TournamentCellObject {
            public TournamenPlayer tournamenPlayer;
            public int TournamentPlacement;
            public int? OverrideHeight;
        }

        private class MyContainer : Container {
            public MyContainer( GameObject model ) : base( model ) { }

            /// <summary>
            /// The includeInactive flag is ignored; the size always comes from the cell's
            /// BaseWidget width and height.
            /// </summary>
            public override void Measure( bool includeInactive = true ) {
                TournamentCellSmall item = (TournamentCellSmall)tag;

                width  = item.BaseWidget.width;
                height = item.BaseWidget.height;
            }
        }
    }
}
