/*
 * Draws one tournament leaderboard row and groups neighbouring rows of the same rank tier
 * visually. SetCell fills in the player data. On a measure pass it recomputes only the tier
 * decoration and margins, since they change the row's height. The Facebook user-changed event
 * updates the portrait later, and OnRecycle clears the data so a recycled cell ignores those
 * updates.
 */
using JetBrains.Annotations;
using Seltalio.Common.Social;
using UnityEngine;

public class TournamentCell : LeaderBoardCellBase<TournamentCell.TournamentCellData>
{
	public class TournamentCellData : LeaderBoardCellBaseData
	{
		public int TournamentPlacement;
		public int TournamentEndPlacementForSameRankPlayers;

		/// <summary>
		/// The rows above and below are compared by Rank.Tier to decide this row's place within its
		/// tier group.
		/// </summary>
		public TournamenPlayer tournamenPlayer = new TournamenPlayer();
		public TournamenPlayer AboveCellTournamenPlayer = new TournamenPlayer();
		public TournamenPlayer BelowCellTournamenPlayer = new TournamenPlayer();
	};

	private const int SMALL_MARGIN = 8;
	private const int LARGE_MARGIN = 16;
	private const string BANNER_1_SPRITE_NAME = "banner_stone";
	private const string BANNER_2_SPRITE_NAME = "banner_wood";
	private const string BACKGROUND_LOCAL_PLAYER = "skilltree_backdrop_current";
	private const string BACKGROUND_PLAYER = "skilltree_backdrop";

	[SerializeField] private UISprite _trophieIcon = null;
	[SerializeField] private UILabel _lblTrophie = null;
	[SerializeField] private UISprite _trophieBanner = null;
	[SerializeField] private UISprite _banner = null;
	[SerializeField] private UISprite _bannerBottom = null;
	[SerializeField] private UILabel _tournamentPlacement = null;
	[SerializeField] private UITexture _playerFBPicture = null;
	[SerializeField] private UISprite _iconFB = null;
	[SerializeField] private UILabel _levelLabel = null;
	[SerializeField] private UISprite _paragon_sprite = null;
	[SerializeField] private UILabel _bpLabel = null;
	[SerializeField] private UISprite _bpIcon = null;
	[SerializeField] private UISprite _cellBackground = null;
	[SerializeField] private UIWidget _infoContainerWidget = null;
	[SerializeField] private UILabel _ratingLbl = null;
	[SerializeField] private UILabelStylesData labelStylesData;

	private Color _whiteColor; 
	private Color _yellowColor;
	private Color _backgroundColor;
	/// <summary>
	/// Holds the widget height before any margin is added; it is captured on the first SetMargin
	/// call.
	/// </summary>
	private int? _initialBaseWidgetHeight;

	public override void Init(ScrollView scrollView)
	{
		base.Init(scrollView);

		_whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
		_yellowColor = labelStylesData.GetColorAndEffectsStyle("Yellow").ColorTint;
		_backgroundColor = labelStylesData.GetColorAndEffectsStyle("BackgroundColor").ColorTint;
		GameManager.instance.SocialManager.facebookFriendManager.userChangedEvent += SocialPictureReceived;
	}

	protected override void SetCell(TournamentCellData data, bool measurePass)
	{
		if (measurePass == false)
		{
			_data = data;

			_playerFBPicture.mainTexture = GameManager.instance.SocialManager.GetProfilePictureForId(data.tournamenPlayer.FaceBookId);
			_iconFB.enabled = data.tournamenPlayer.playerType == TournamenPlayer.PlayerType.Friend;
			// A level of int.MaxValue swaps the level label for the paragon sprite. Other levels
			// are shown one higher, so a stored 4 shows as 5.
			_levelLabel.enabled = data.tournamenPlayer.levelData.level != int.MaxValue;
			_paragon_sprite.enabled = data.tournamenPlayer.levelData.level == int.MaxValue;
			_levelLabel.text = (data.tournamenPlayer.levelData.level != int.MaxValue ? data.tournamenPlayer.levelData.level + 1 : data.tournamenPlayer.levelData.level).ToString();
			_nameLbl.text = data.tournamenPlayer.name;
			_bpLabel.text = string.Empty + data.tournamenPlayer.BattlePoints;
			_ratingLbl.text = data.tournamenPlayer.Rating.ToString();

			// The active player's row gets yellow text and the current-player backdrop tinted
			// white. Every other row gets white text and the shared background color.
			if (data.tournamenPlayer.playerType == TournamenPlayer.PlayerType.ActivePlayer)
			{
				_nameLbl.color = _yellowColor;
				_bpLabel.color = _yellowColor;
				_cellBackground.spriteName = BACKGROUND_LOCAL_PLAYER;
				_cellBackground.color = _whiteColor;
			}
			else
			{
				_nameLbl.color = _whiteColor;
				_bpLabel.color = _whiteColor;
				_cellBackground.spriteName = BACKGROUND_PLAYER;
				_cellBackground.color = _backgroundColor;
			}

			_tournamentPlacement.text = string.Empty + data.TournamentPlacement;
		}

		RefreshCupDataAndMargin(data);
	}

	public override void OnRecycle()
	{
		_data = null;
	}

	[UsedImplicitly]
	private void OnDestroy()
	{
		GameManager.instance.SocialManager.facebookFriendManager.userChangedEvent -= SocialPictureReceived;
	}

	private void RefreshCupDataAndMargin(TournamentCellData tournamentContainer)
	{
		// A neighbour with no data or no rank gives null, and a null never equals currRank, so a
		// missing neighbour counts as a different tier. Margin x is the top gap and margin y is
		// the bottom gap.
		int currRank = tournamentContainer.tournamenPlayer.Rank.Tier;
		int? aboveRank = (tournamentContainer.AboveCellTournamenPlayer != null &&
						  tournamentContainer.AboveCellTournamenPlayer.Rank != null)
						 ? tournamentContainer.AboveCellTournamenPlayer.Rank.Tier
						 : null as int?;
		int? belowRank = (tournamentContainer.BelowCellTournamenPlayer != null &&
						  tournamentContainer.BelowCellTournamenPlayer.Rank != null)
						 ? tournamentContainer.BelowCellTournamenPlayer.Rank.Tier
						 : null as int?;

		Vector2 margin = Vector2.zero;

		// The topmost row always shows the trophy icon and text, with a small 8 top gap. Its
		// bottom gap is 8 if the next row shares its tier and 16 otherwise.
		if (aboveRank == null)
		{
			// no one above
			margin.x = SMALL_MARGIN;
			margin.y = belowRank == currRank ? SMALL_MARGIN : LARGE_MARGIN;

			_trophieIcon.enabled = true;
			SetTrophieSpriteName(tournamentContainer.tournamenPlayer.Rank.IconName);
			RefreshTrophieText(tournamentContainer);

			if (belowRank == currRank)
			{
				SetBanner(_trophieBanner, currRank);
			}
			else
			{
				_trophieBanner.enabled = false;
			}
			_banner.enabled = false;
			_bannerBottom.enabled = false;
		}
		else if (aboveRank != currRank || aboveRank == null)
		{
			// above rank is different or no one above
			if (belowRank == null || (belowRank != currRank || belowRank == null))
			{
				// no one below or below rank is different
				margin.x = LARGE_MARGIN;
				margin.y = LARGE_MARGIN;

				_trophieIcon.enabled = true;
				SetTrophieSpriteName(tournamentContainer.tournamenPlayer.Rank.IconName);
				RefreshTrophieText(tournamentContainer);

				_trophieBanner.enabled = false;
				_banner.enabled = false;
				_bannerBottom.enabled = false;
			}
			else
			{
				margin.x = LARGE_MARGIN;
				margin.y = SMALL_MARGIN;

				// trophie banner

				_trophieIcon.enabled = true;
				SetTrophieSpriteName(tournamentContainer.tournamenPlayer.Rank.IconName);
				RefreshTrophieText(tournamentContainer);

				_trophieBanner.enabled = true;
				SetBanner(_trophieBanner,currRank);
				_banner.enabled = false;
				_bannerBottom.enabled = false;
			}
		}
		else
		{
			// same rank for current and above player
			if (belowRank == null || (belowRank != currRank) || belowRank == null)
			{
				// below do not exist or below is another rank
				margin.x = 0;
				margin.y = LARGE_MARGIN;

				_trophieIcon.enabled = false;
				RefreshTrophieText(null);
				_trophieBanner.enabled = false;
				_banner.enabled = false;

				_bannerBottom.enabled = true;

				SetBanner(_bannerBottom,currRank);
			}
			else
			{
				// below exists and have same rank
				margin.x = 0;
				margin.y = SMALL_MARGIN;

				_trophieIcon.enabled = false;

				_trophieBanner.enabled = false;
				RefreshTrophieText(null);
				_banner.enabled = true;

				SetBanner(_banner,currRank);

				_bannerBottom.enabled = false;
			}
		}

		SetMargin(margin);
	}

	private void SetTrophieSpriteName(string name)
	{
		_trophieIcon.spriteName = name;
		_trophieIcon.MakePixelPerfect();
	}

	/// <summary>
	/// Caching the starting height once keeps repeated calls from stacking. Margins of 16 and 8
	/// make the height the starting height plus 24, with the info container inset 16 from the top
	/// and 8 from the bottom.
	/// </summary>
	private void SetMargin(Vector2 margin)
	{
		if (_initialBaseWidgetHeight == null)
		{
			_initialBaseWidgetHeight = BaseWidget.height;
		}

		BaseWidget.height = _initialBaseWidgetHeight.Value + (int)(margin.x + margin.y);
		_infoContainerWidget.topAnchor.absolute = (int)-margin.x;
		_infoContainerWidget.bottomAnchor.absolute = (int)margin.y;
	}

	/// <summary>
	/// Null hides the label. Tied players show a range, for example placement 5 with end placement
	/// 7 shows "5-7"; otherwise the single placement text is used.
	/// </summary>
	private void RefreshTrophieText(TournamentCellData tournamentContainer)
	{
		if (tournamentContainer != null)
		{
			_lblTrophie.enabled = true;
			if (tournamentContainer.TournamentEndPlacementForSameRankPlayers - tournamentContainer.TournamentPlacement > 0)
			{
				_lblTrophie.text = tournamentContainer.TournamentPlacement + "-" +
								   tournamentContainer.TournamentEndPlacementForSameRankPlayers;
			}
			else
			{
				_lblTrophie.text = GetPlacementText(tournamentContainer.TournamentPlacement);
			}
		}
		else
		{
			_lblTrophie.enabled = false;
		}
	}

	/// <summary>
	/// Only tiers 3 and 4 map to banner sprites; any other tier disables the sprite, even in
	/// branches that enabled it just before.
	/// </summary>
	private void SetBanner(UISprite sprite, int rank)
	{
		string bannerName = GetBannerNameFromRank(rank);

		if (string.IsNullOrEmpty(bannerName))
		{
			sprite.enabled = false;
		}
		else
		{
			sprite.enabled = true;
			sprite.spriteName = bannerName;
		}
	}

	private string GetBannerNameFromRank(int rank)
	{
		switch (rank)
		{
			case 3:
				return BANNER_1_SPRITE_NAME;
			case 4:
				return BANNER_2_SPRITE_NAME;
			default:
				return null;
		}
	}

	/// <summary>
	/// A portrait is applied only while the cell holds data whose player has the changed user's id.
	/// </summary>
	private void SocialPictureReceived(object sender, FriendManagerUserChangedEventArgs args)
	{
		if (_data != null && args.user.id == _data.tournamenPlayer.FaceBookId)
		{
			_playerFBPicture.mainTexture = args.user.portrait;
		}
	}

	/// <summary>
	/// Places 1 to 3 use their own strings, places above 3 use a formatted string, and zero or
	/// negative places fall back to the bare number.
	/// </summary>
	private string GetPlacementText(int place)
	{
		if (place > 3)
		{
			return string.Format(Strings.Get(StringID.TOURNAMENT_PLACEMENT_FORTH_OR_MORE), place);
		}

		if (place == 3)
		{
			return Strings.Get(StringID.TOURNAMENT_PLACEMENT_THIRD);
		}

		if (place == 2)
		{
			return Strings.Get(StringID.TOURNAMENT_PLACEMENT_SECOND);
		}

		if (place == 1)
		{
			return Strings.Get(StringID.TOURNAMENT_PLACEMENT_FIRST);
		}

		return string.Empty + place;
	}
}
