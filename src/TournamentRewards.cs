/*
 * Shows a scrollable list of tournament reward ranks, centered on the player's current rank. Awake
 * wires the OK button to hide the panel, forwards drags and presses on a collider object to the
 * scroll view, attaches an adapter and sets labels. Show activates the panel and refills the
 * shared data list from game data. The adapter builds cells from a prefab, sized to the scroll
 * panel. The inner container measures itself from that cell.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Seltalio;
using Seltalio.Common.UI;
using StringID = UnityEngine.StringID;
using Button = UnityEngine.UI.Button;
using Debug = UnityEngine.Debug;

using JetBrains.Annotations;


public class TournamentRewards : MonoBehaviour
{
	[SerializeField] private TournamentRewardsListCell _cellPrefab;
	[SerializeField] private ScrollView                _scrollView;
	[SerializeField] private GameObject                _okButton;
	[SerializeField] private GameObject    		       _listColliderGameObject;
	[SerializeField] private UILabel rewardsLabel;

	[SerializeField] private UILabel _okLabel;


	private TournamentRewardsListAdapter  _tournamentRewardsListAdapter;
	private List<TournamentRewardsListAdapter.TournamentRewardData> _dataList = new List<TournamentRewardsListAdapter.TournamentRewardData>();


	private void Awake()
	{
		// OK only deactivates this panel and does not clear the list; the next Show rebuilds it.
		UIEventListener.Get(_okButton).onClick += delegate(GameObject go) {
			gameObject.SetActive (false);
		};

		// Drag and press events on the separate collider are forwarded so the scroll view can be
		// moved from that area.
		UIEventListener.Get(_listColliderGameObject).onDrag = (go,vec) => _scrollView.uiScrollView.Drag ();
		UIEventListener.Get(_listColliderGameObject).onPress = (go,vec) => _scrollView.uiScrollView.Press (vec);

		// The adapter keeps a reference to _dataList itself, so refilling the list in Show changes
		// what it serves without a new adapter.
		_scrollView.SetAdapter(new TournamentRewardsListAdapter(_dataList, _cellPrefab, _scrollView));

		rewardsLabel.text = Strings.Get(StringID.TOURNAMENT_REWARD_CONTAINER_TITLE);
		_okLabel.text     = Strings.Get(StringID.TOURNAMENT_REWARDS_OK);
	}

    public void Show()
    {
   		gameObject.SetActive (true);

	    _dataList.Clear();

	    // Ranks are added in reverse order, so game data ranks [A, B, C] appear in the list as C,
	    // B, A.
	    for (int i = GameManager.instance.GameData.TournamentRanks.Count - 1; i >= 0; i--)
	    {
	        _dataList.Add(new TournamentRewardsListAdapter.TournamentRewardData
	                      {
	                          rank = GameManager.instance.GameData.TournamentRanks[i]
	                      });
	    }
    
	    // The list is centered on the entry whose rank equals the player's tournament rank.
	    // FindIndex yields -1 when no entry matches.
	    _scrollView.SetSelection(_dataList.FindIndex(x => x.rank == GameManager.instance.PlayerProfile.Model.Tournament.you.Rank), ContainerPivot.Center, 0f);
    }

    public class TournamentRewardsListAdapter : ListAdapter<TournamentRewardsListAdapter.TournamentRewardData>
    {
 		private TournamentRewardsListCell _tournamentRewardsCellPrefab;
		private ScrollView _scrollview;
        public TournamentRewardsListAdapter(List<TournamentRewardData> tournamentRewardsList, TournamentRewardsListCell tournamentRewardsCell, ScrollView scrollView) : base(tournamentRewardsList)
        {
            _tournamentRewardsCellPrefab = tournamentRewardsCell;
            _scrollview = scrollView;
        }

        /// <summary>
        /// Null containers are built once; any container passed back in is reused and only
        /// refreshed with the item at dataIndex.
        /// </summary>
        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            TournamentRewardData tournamentRewardData = GetItem(dataIndex);

            if (container == null)
            {
                container = new MyContainer(_tournamentRewardsCellPrefab.gameObject);
				TournamentRewardsListCell cell = container.model.GetComponent<TournamentRewardsListCell>(); 
				// A cell is as tall as the scroll panel and 100 units wider than it, so a 600-wide
				// panel gives a 700-wide cell.
				cell.BaseWidget.width = (int)_scrollview.rootPanel.width+widgetPadding;
				cell.BaseWidget.height = (int)_scrollview.rootPanel.height;
                // The cell is stored in tag so later calls and Measure skip GetComponent.
                container.tag = cell;
            }

            TournamentRewardsListCell script = (TournamentRewardsListCell) container.tag;
            script.Show(tournamentRewardData);


            return container;
        }

        public class TournamentRewardData
        {
            public TournamentRank rank = new TournamentRank();
        }

        private class MyContainer : Container
        {
            public MyContainer(GameObject model) : base(model)
            {
            }

            /// <summary>
            /// Measure copies the size given to the cell widget in GetContainer and sets
            /// isMeasured, so later calls return early.
            /// </summary>
            public override void Measure(bool includeInactive = true)
            {
                if (isMeasured)
                {
                    return;
                }

                TournamentRewardsListCell cell = (TournamentRewardsListCell) this.tag;
                width = cell.BaseWidget.width;
                height = cell.BaseWidget.height;
                isMeasured = true;
            }
        }

		/// <summary>
		/// This value is static and shared by every adapter instance.
		/// </summary>
		private static int widgetPadding = 100;

    }
}
