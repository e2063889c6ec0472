/*
 * Drives the top cell of a tournament leaderboard, which shows the tournament title and edition, a
 * live countdown to the tournament end, and a rewards button. Init wires the rewards button so
 * that drags and presses still scroll the list, and a click raises the data's OnButtonPressed
 * event. SetCell is skipped during measure passes. On its first real fill it builds a sky module
 * anchored to its container. Update recomputes the countdown every frame from the profile's end
 * date and the server time, and OnEnable restarts the rays fade-in.
 */
using System;
using JetBrains.Annotations;
using Seltalio.Common.UI;
using UnityEngine;

public class TournamentCellTop : LeaderBoardCellBase<TournamentCellTop.TournamentCellTopData>
{
	/// <summary>
	/// The cell data adds a title and an edition number. Listeners subscribe to OnButtonPressed,
	/// and the cell fires it through CallOnButtonPressed because an event can only be raised inside
	/// its declaring class.
	/// </summary>
	public class TournamentCellTopData : LeaderBoardCellBase.LeaderBoardCellBaseData
	{
		public string Title;
		public int Edition;
		
		public event Action OnButtonPressed;

		public void CallOnButtonPressed()
		{
			OnButtonPressed.SafeInvoke();
		}
	}

	[SerializeField]
	private UILabel _editionLabel;
	[SerializeField]
	private UILabel _timeLeftTitleLabel;
	[SerializeField]
	private UILabel _timeLeftLabel;
	[SerializeField]
	private UILabel _rewardsButtonLabel;
	[SerializeField]
	private GameObject _skyModuleContainer;
	[SerializeField]
	private GameObject _rewardButton;
	[SerializeField]
	private TweenAlpha _raysAlphaTweener;

	private Splash _splash;
	
	public override void Init(ScrollView scrollView)
	{
		base.Init(scrollView);

		// Drag and press are forwarded from the button to the scroll view so that swiping over the
		// button still scrolls the list instead of stopping at the button's collider.
		UIEventListener.Get(_rewardButton).onDrag += delegate { scrollView.uiScrollView.Drag(); };
		UIEventListener.Get(_rewardButton).onPress += delegate(GameObject obj, bool pressed) { scrollView.uiScrollView.Press (pressed); };
		UIEventListener.Get(_rewardButton).onClick += delegate {
			// _data comes from the base class, and a click that arrives before any data is
			// assigned is ignored.
			if (this._data != null) {
				this._data.CallOnButtonPressed ();
			}
		};	
		
		_timeLeftTitleLabel.text = Strings.Get (StringID.TOURNAMENT_POPUP_TOPCELL_TIMELEFT_TITLE);
		_rewardsButtonLabel.text = Strings.Get (StringID.TOURNAMENT_POPUP_TOPCELL_TIMELEFT_REWARDS_BUTTON);
	}

	[UsedImplicitly]
	private void OnEnable()
	{
		// The tween is rewound to its start before playing so the rays fade in every time the cell
		// becomes active, not only the first time.
		_raysAlphaTweener.tweenFactor = 0.0f;
		_raysAlphaTweener.PlayForward ();	
	}

	[UsedImplicitly]
	private void Update()
	{
		// This is the remaining TimeSpan measured against server time. Example: with 1 day 3 h
		// left, the D_H_M format gets Days=1 and Hours=3. With 2 h 5 m 9 s left, H_M_S gets 2, 5
		// and 9.
		var space = GameManager.instance.PlayerProfile.Model.Tournament.EndDate - GameManager.instance.Server.ServerTime;
		if (space.Ticks > 0) {
			if (space.Days <= 0) {
				this._timeLeftLabel.text = string.Format (Strings.Get (StringID.TOURNAMENT_TIME_LEFT_H_M_S), space.Hours, space.Minutes, space.Seconds);
			} else {
				this._timeLeftLabel.text = string.Format (Strings.Get (StringID.TOURNAMENT_TIME_LEFT_D_H_M), space.Days, space.Hours, space.Minutes);
			}
		} else {
			// Once the end date is reached or passed, the label stays at zero instead of showing
			// negative components.
			this._timeLeftLabel.text = string.Format (Strings.Get (StringID.TOURNAMENT_TIME_LEFT_H_M_S), 0, 0, 0);
		}
	}

	protected override void SetCell(TournamentCellTopData data, bool measurePass)
	{
		// Measure passes only size the cell, so no module is created and no label is touched.
		if (measurePass)
		{
			return;
		}

		// The sky module is created once per cell and kept across recycles. Its resize component
		// is disabled so that only the anchors set below control its size.
		if (_splash == null)
		{
			_splash = UIController.ScreenManager.UIScreen.CreateModule<Splash>(_skyModuleContainer, "SkyModule");
			var rtp = _splash.gameObject.GetComponent<ResizeToParrent>();
			if (rtp != null)
			{
				rtp.enabled = false;
			}
			
			TournamentCellTop.SetAnchors(_splash.GetComponent<UIRect>(), _skyModuleContainer.transform, UIRect.AnchorUpdate.OnEnable);
		}
		
		_nameLbl.text = data.Title;
		_editionLabel.text = Strings.Get (StringID.TOURNAMENT_POPUP_TOPCELL_EDITION) + " " + data.Edition;
	}

	/// <summary>
	/// Anchors all four edges of rectangle to parent with a 2-unit outset on each side, which makes
	/// it 4 units wider and taller than the parent. updateAnchors sets when the anchors are
	/// recalculated.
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
}
