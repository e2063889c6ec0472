/*
 * Fills the top leaderboard row with a title, a description and the player's name, rating, rank,
 * level and profile picture. It fades in the rating and the rank when they changed since the
 * previous data. The list adapter calls Init once when it creates the cell, and Init subscribes
 * two picture-refresh handlers that OnDestroy removes again; SetCell runs on every bind. On the
 * first bind that is not a measure pass, a sky module is created under its container and anchored
 * to it through SetAnchors. The profile picture is reloaded from the social manager when the
 * friend manager becomes ready or the profile changes.
 */
using System;
using JetBrains.Annotations;
using Seltalio.Common;
using Seltalio.Common.Facebook;
using Seltalio.Common.Social;
using Seltalio.Common.UI;
using UnityEngine;

public class LeaderBoardCellTop : LeaderBoardCellBase<LeaderBoardCellTop.LeaderBoardCellTopData>
{
    /// <summary>
    /// Gap in pixels between the end of the printed rating text and the rating icon.
    /// </summary>
    private const int DEFAULT_PADDING = 8;
    
    [SerializeField] private UILabel _descriptionLbl;
    [SerializeField] private UILabel _playerNameLbl;
    [SerializeField] private UILabel _playerRatingLbl;
    [SerializeField] private UISprite _playerRatingIcon;
    [SerializeField] private UILabel _playerRankLbl;
    [SerializeField] private GameObject _skyModuleContainer;
    [SerializeField] private TweenAlpha _raysAlphaTweener;
    [SerializeField] private UITexture _socialPicture;
    [SerializeField] private UISprite _paragonSprite;
    [SerializeField] private UILabel _levelLbl;
    [SerializeField] private TweenAlpha _ratingAlphaTweener;
    [SerializeField] private TweenAlpha _rankAlphaTweener;

    private LeaderBoardCellTopData _leaderBoardData;
    /// <summary>
    /// Created by the first bind that is not a measure pass and then kept, so the null check stops
    /// a reused cell from creating a second sky module.
    /// </summary>
    private Splash _splash;

    public class LeaderBoardCellTopData : LeaderBoardCellBaseData
    {
        public string title;
        public string description;
        public LeaderBoardPlayer player;
        /// <summary>
        /// Previous player values, used only to decide which values fade in; SetCell clears it
        /// after one use.
        /// </summary>
        public LeaderBoardPlayer oldPlayer;
    }

    public override void Init(ScrollView scrollView)
    {
        base.Init(scrollView);
        
        GameManager.instance.SocialManager.facebookFriendManager.stateChangedEvent += UpdateFacebookPicture;
        FacebookPlugin.profileChanged += UpdateFacebookPicture;
    }
    
    [UsedImplicitly]
    private void OnEnable()
    {
        // Setting the factor to zero makes the rays fade restart from the beginning each time the
        // cell is enabled, instead of resuming where it stopped.
        _raysAlphaTweener.tweenFactor = 0;
        _raysAlphaTweener.PlayForward();
    }
    
    [UsedImplicitly]
    private void OnDestroy()
    {
        GameManager.instance.SocialManager.facebookFriendManager.stateChangedEvent -= UpdateFacebookPicture;
        FacebookPlugin.profileChanged -= UpdateFacebookPicture;
    }

    /// <summary>
    /// Does nothing during a measure pass. Otherwise it writes every displayed value from data, so
    /// a reused cell keeps none of the previous player's values.
    /// </summary>
    protected override void SetCell(LeaderBoardCellTop.LeaderBoardCellTopData data, bool measurePass)
    {
        if (!measurePass)
        {
            if(_splash == null)
            {
                _splash = UIController.ScreenManager.UIScreen.CreateModule<Splash>(_skyModuleContainer, "SkyModule");
                var ResizeToParrentScript = _splash.GetComponent<ResizeToParrent>();
                if(ResizeToParrentScript != null)
                    ResizeToParrentScript.enabled = false;
                SetAnchors(_splash.GetComponent<UIRect>(), _skyModuleContainer.transform, UIRect.AnchorUpdate.OnEnable);
            }

            _nameLbl.text = data.title;
            _descriptionLbl.text = data.description;
            _playerNameLbl.text = data.player.name;
            _playerRatingLbl.text = string.Format(Strings.Get(StringID.LEADERBOARD_TOP_CELL_RATING), data.player.RatingPoints);

            // Places the icon just after the printed rating text: a label at x 10 with a printed
            // width of 60 puts the icon at 10 + 60 + 8 = 78.
            float posX = _playerRatingLbl.cachedTransform.localPosition.x + _playerRatingLbl.printedSize.x;
            Vector3 localPos = _playerRatingIcon.cachedTransform.localPosition;
            localPos.x = posX + DEFAULT_PADDING;
            _playerRatingIcon.cachedTransform.localPosition = localPos;

            // A negative rank leaves the rank label empty; otherwise the display rank is formatted
            // into the localized rank string.
            _playerRankLbl.text = data.player.Rank < 0 ? string.Empty : string.Format(Strings.Get(StringID.LEADERBOARD_CELL_RANK), data.player.RankForDisplay);
            
            // Both labels first snap to the end of their fade so that unchanged values show at
            // once; only values that differ from oldPlayer restart their fade from zero.
            _ratingAlphaTweener.Sample(1f, true);
            _rankAlphaTweener.Sample(1f, true);
            
            if(data.oldPlayer != null)
            {
                if(data.player.RatingPoints != data.oldPlayer.RatingPoints)
                {
                    _ratingAlphaTweener.tweenFactor = 0;
                    _ratingAlphaTweener.PlayForward();
                }

                if(data.player.Rank != data.oldPlayer.Rank)
                {
                    _rankAlphaTweener.tweenFactor = 0;
                    _rankAlphaTweener.PlayForward();
                }
                // Clearing oldPlayer makes the fade play only once; a later bind of the same data
                // shows the values without animation.
                data.oldPlayer = null;
            }
            
            _socialPicture.mainTexture = GameManager.instance.SocialManager.GetProfilePicture();
            // A level of int.MaxValue shows the paragon sprite and hides the level label. Any
            // other stored level is shown plus one, so a stored level of 4 shows as 5.
            _paragonSprite.enabled = (data.player.levelData.level == int.MaxValue);
            _levelLbl.enabled = !(data.player.levelData.level == int.MaxValue);
            _levelLbl.text = (data.player.levelData.level != int.MaxValue ? (data.player.levelData.level + 1) : data.player.levelData.level).ToString();
        }

    }

    /// <summary>
    /// Anchors all four edges of rectangle to parent with a 2-unit outset on each side, so a 100 by
    /// 50 parent gives a 104 by 54 rectangle; updateAnchors sets when NGUI recalculates the
    /// anchors.
    /// </summary>
    public static void SetAnchors(UIRect rectangle, Transform parent, UIRect.AnchorUpdate updateAnchors)
    {
        rectangle.updateAnchors = updateAnchors;
        rectangle.leftAnchor.target = parent;
        rectangle.rightAnchor.target = parent;
        rectangle.bottomAnchor.target = parent;
        rectangle.topAnchor.target = parent;

        rectangle.leftAnchor.absolute = -2;
        rectangle.rightAnchor.absolute = 2;
        rectangle.bottomAnchor.absolute = -2;
        rectangle.topAnchor.absolute = 2;
    }

    /// <summary>
    /// Reloads the picture once the friend manager reports Ready. If no picture is available yet,
    /// it adds a handler that waits for a user change of the local user, loads the picture then and
    /// removes itself. The handler variable is declared before the lambda so that the lambda can
    /// unsubscribe itself.
    /// </summary>
    private void UpdateFacebookPicture(object sender1, FriendManagerStateChangedEventArgs eventArgs)
    {
        if (eventArgs != null && eventArgs.state == FriendManagerState.Ready)
        {
            _socialPicture.mainTexture = GameManager.instance.SocialManager.GetProfilePicture();
            if(_socialPicture.mainTexture == null)
            {
                EventHandler<FriendManagerUserChangedEventArgs> userChange = null;
                userChange = (sender, eventargs) =>
                {
                    if (eventargs != null && eventargs.user.isLocalUser)
                    {
                        GameManager.instance.SocialManager.facebookFriendManager.userChangedEvent -= userChange;
                        _socialPicture.mainTexture = GameManager.instance.SocialManager.GetProfilePicture();
                    }
                };
                GameManager.instance.SocialManager.facebookFriendManager.userChangedEvent += userChange;
            }
        }
    }
    
    /// <summary>
    /// The old and new profiles are not used; any profile change simply reloads the picture from
    /// the social manager.
    /// </summary>
    private void UpdateFacebookPicture(IFacebookProfile oldprofile, IFacebookProfile newprofile)
    {
        _socialPicture.mainTexture = GameManager.instance.SocialManager.GetProfilePicture();
    }
}
