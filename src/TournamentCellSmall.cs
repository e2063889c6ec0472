/*
 * Compact tournament row that shows a player's name, battle points, portrait and trophy or
 * placement, or an empty slot of adjustable height. Init must run first, because it caches the
 * colors and the starting height and forwards drag and press to the scroll view. SetCell stores
 * the cell object and draws it; Refresh redraws the stored object, so SetCell must come before it.
 */
using Seltalio.Common.Social;
using UnityEngine;

public class TournamentCellSmall : MonoBehaviour
{
	[SerializeField] private UIWidget _baseWidget = null;
	
	private const string BACKGROUND_LOCAL_PLAYER = "skilltree_backdrop_current";
	private const string BACKGROUND_PLAYER = "skilltree_backdrop";

	[SerializeField] private UISprite _trophieIcon = null;
	[SerializeField] private UILabel _lblTrophie = null;
	[SerializeField] private UILabel _lblName = null;
	[SerializeField] private UITexture _playerFBPicture = null;
	[SerializeField] private UISprite _iconFB = null;
	[SerializeField] private UILabel _bpLabel = null;
	[SerializeField] private UISprite _bpIcon = null;
	[SerializeField] private GameObject _container = null;
	[SerializeField] private UISprite _backgrounSprite;
	[SerializeField] private UILabelStylesData labelStylesData;

	private Color _whiteColor;
	private Color _yellowColor;
	private Color _backgroundColor;

	public TournamentContainerSmall.TournamentListAdapter.TournamentCellObject _tournamentContainer;
	/// <summary>
	/// Height captured in Init, restored when the object has no OverrideHeight.
	/// </summary>
	private int _originalHeight;

	public UIWidget BaseWidget
	{
		get { return _baseWidget; }
	}

	public Transform BpIconTransform
	{
		get { return _bpIcon.transform; }
	}

	public virtual void Init(ScrollView scrollView)
	{
		_whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
		_yellowColor = labelStylesData.GetColorAndEffectsStyle("Yellow").ColorTint;
		_backgroundColor = labelStylesData.GetColorAndEffectsStyle("BackgroundColor").ColorTint;
		_originalHeight = _baseWidget.height;
		UIEventListener.Get(BaseWidget.cachedGameObject).onDrag += (GameObject a, Vector2 b) => { scrollView.uiScrollView.Drag(); };
		UIEventListener.Get(BaseWidget.cachedGameObject).onPress += (GameObject obj, bool pressed) => { scrollView.uiScrollView.Press(pressed); };
	}

	public void SetCell(TournamentContainerSmall.TournamentListAdapter.TournamentCellObject tournamentContainer)
	{
		_tournamentContainer = tournamentContainer;
		SetUpCellData(_tournamentContainer);
	}

	public void Refresh()
	{
		SetUpCellData(_tournamentContainer);
	}

	private void SetUpCellData(TournamentContainerSmall.TournamentListAdapter.TournamentCellObject tournamentContainer)
	{
		// A null player hides the content, but the height step below still runs, so an empty
		// object can serve as a sized spacer.
		if (tournamentContainer.tournamenPlayer != null)
		{
			_container.SetActive(true);

			_playerFBPicture.mainTexture = GameManager.instance.SocialManager.GetProfilePictureForId(tournamentContainer.tournamenPlayer.FaceBookId);
			_iconFB.enabled = tournamentContainer.tournamenPlayer.playerType == TournamenPlayer.PlayerType.Friend;
			_lblName.text = tournamentContainer.tournamenPlayer.name;
			_lblName.color = tournamentContainer.tournamenPlayer.playerType == TournamenPlayer.PlayerType.ActivePlayer ? _yellowColor : _whiteColor;
			_bpLabel.text = string.Empty + tournamentContainer.tournamenPlayer.BattlePoints;
			_backgrounSprite.spriteName = tournamentContainer.tournamenPlayer.playerType == TournamenPlayer.PlayerType.ActivePlayer ? BACKGROUND_LOCAL_PLAYER : BACKGROUND_PLAYER;
			_backgrounSprite.color = tournamentContainer.tournamenPlayer.playerType == TournamenPlayer.PlayerType.ActivePlayer ? _whiteColor : _backgroundColor;

			// Placements above 3 show the number and hide the icon. Placements 3 and below show
			// the rank's small icon with no text, and this reads Rank for any placement up to 3.
			if (tournamentContainer.TournamentPlacement > 3)
			{
				SetTrophieSpriteName(null);
				_lblTrophie.enabled = true;
				_lblTrophie.text = string.Empty + tournamentContainer.TournamentPlacement;
			}
			else
			{
				_lblTrophie.enabled = false;
				SetTrophieSpriteName(tournamentContainer.tournamenPlayer.Rank.SmallIconName);
			}
		}
		else
		{
			_container.SetActive(false);
		}

		// Anchors are reset after the height change so child widgets follow the new size.
		if (tournamentContainer.OverrideHeight != null)
		{
			BaseWidget.height = tournamentContainer.OverrideHeight.Value;
		}
		else
		{
			BaseWidget.height = _originalHeight;
		}

		BaseWidget.ResetAndUpdateAnchors(true);
	}

	/// <summary>
	/// Null hides the icon. Any other name is applied and the sprite is resized to its pixel size.
	/// </summary>
	private void SetTrophieSpriteName(string name)
	{
		if (name != null)
		{
			_trophieIcon.enabled = true;
			_trophieIcon.spriteName = name;
			_trophieIcon.MakePixelPerfect();
		}
		else
		{
			_trophieIcon.enabled = false;
		}
	}
}
