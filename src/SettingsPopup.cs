/*
 * Drives the settings popup. It links the music, sound-effect and notification toggle sliders to
 * the saved local settings and to the audio and notification managers. It sends the privacy,
 * support, Facebook, Google Play and secret-screen buttons through one click handler and shows
 * either the Android or the iOS layout. Awake does the one-time wiring and loads the saved audio
 * toggles. OnEnable refreshes the login labels and subscribes to notification manager events,
 * which OnDisable removes. Toggle changes go into SaveGame's local settings at once but are only
 * written to storage when Hide runs.
 */
using GooglePlayGames;
using JetBrains.Annotations;
using Seltalio.Common.Facebook;
using Seltalio.Plugins.DeviceUtility;
using Magic;
using UnityEngine;

using Object = UnityEngine.Object;

public class SettingsPopup : FrontScreenPopup
{
	/// <summary>
	/// Number of secret-button clicks that are only counted before a further click opens the secret
	/// screen; with 2, the third click opens it.
	/// </summary>
	private const int SECRET_SCREEN_ATTEMPTS = 2;

	[SerializeField]
	private UILabel _lblMusic;
	[SerializeField]
	private UILabel _lblSoundEffects;
	[SerializeField]
	private UILabel _lblNotifications;
	[SerializeField]
	private UILabel _lblVersionNumber;
	[SerializeField]
	private UILabel _lblFacebookBtnIos;
	[SerializeField]
	private UILabel _lblFacebookBtnAndroid;

	[SerializeField]
	private UILabel _lblGooglePlayLoginButton;

	[SerializeField]
	private UILabel _lblPrivacyBtnIos;
	[SerializeField]
	private UILabel _lblPrivacyBtnAndroid;

	[SerializeField]
	private GameObject _btnMusic;
	[SerializeField]
	private GameObject _btnSoundEffects;
	[SerializeField]
	private GameObject _btnNotifications;
	[SerializeField]
	private GameObject _btnFacebookIos;
	[SerializeField]
	private GameObject _btnFacebookAndroid;
	[SerializeField]
	private GameObject _btnPrivacyIos;
	[SerializeField]
	private GameObject _btnPrivacyAndroid;

	[SerializeField]
	private GameObject _iosSettingsContainer;
	[SerializeField]
	private GameObject _androidSettingsContainer;

	[SerializeField]
	private GameObject _secretScreen;
	[SerializeField]
	private GameObject _btnSecretScreen;

	[SerializeField]
	private GameObject _btnGooglePlayLogin;
	[SerializeField]
	private GameObject _btnGooglePlayAchievements;

	[SerializeField]
	private UIButton _uiBtnFacebookIos;
	[SerializeField]
	private UIButton _uiBtnFacebookAndroid;

	[SerializeField]
	private SecretScreenContainer _secretScreenContainer;

	[SerializeField]
	private GameObject _SupportButton;

	[SerializeField]
	private GameObject _notificationsUpdating;

	private ToggleSliderModule _musicModule;
	private ToggleSliderModule _soundEffectsModule;
	private ToggleSliderModule _notificationsModule;

	/// <summary>
	/// Clicks counted toward opening the secret screen. It is reset only when the screen opens, not
	/// when the popup closes, so clicks add up across openings.
	/// </summary>
	private int _secretScreenCounter = 0;

	[UsedImplicitly]
	private void Awake()
	{
		// Static event subscription made once per instance; OnDestroy removes it so a destroyed
		// popup is not called back on token changes.
		FacebookPlugin.accessTokenChanged += UpdateFacebookButton;

		_lblMusic.text = Strings.Get (StringID.SETTINGS_POPUP_MUSIC);
		_lblSoundEffects.text = Strings.Get (StringID.SETTINGS_POPUP_SOUND_EFFECTS);
		_lblNotifications.text = Strings.Get (StringID.SETTINGS_POPUP_NOTIFICATIONS);
		_lblVersionNumber.text = "v" + DeviceUtility.GetBundleVersion();

		// Every button shares ButtonClicked, which tells them apart by comparing the sender with
		// each field.
		UIEventListener.Get (_btnSecretScreen).onClick += ButtonClicked;

		UIEventListener.Get(_btnFacebookIos).onClick += ButtonClicked;
		UIEventListener.Get(_btnFacebookAndroid).onClick += ButtonClicked;

		UIEventListener.Get(_btnPrivacyIos).onClick += ButtonClicked;
		UIEventListener.Get(_btnPrivacyAndroid).onClick += ButtonClicked;

		UIEventListener.Get(_btnGooglePlayLogin).onClick += ButtonClicked;
		UIEventListener.Get(_btnGooglePlayAchievements).onClick += ButtonClicked;

		UIEventListener.Get(_SupportButton).onClick += ButtonClicked;

		_musicModule = _btnMusic.GetComponent<ToggleSliderModule> ();
		_soundEffectsModule = _btnSoundEffects.GetComponent<ToggleSliderModule> ();
		_notificationsModule = _btnNotifications.GetComponent<ToggleSliderModule> ();

		// Each audio toggle stores its new flag, then passes both stored flags to UpdateMute, so
		// the player's mute state reflects music and sound together, not just the toggle that
		// changed.
		_musicModule.OnStateChanged += state => { TitanAudioManager.GetMainMenuAudio ().uiButtonSelect.Play (0); SaveGame.instance.LocalSettings.toggleMusic = state; TitanAudioManager.instance.player.UpdateMute(SaveGame.instance.LocalSettings.toggleMusic, SaveGame.instance.LocalSettings.toggleSound);};
		_soundEffectsModule.OnStateChanged += state => { TitanAudioManager.GetMainMenuAudio ().uiButtonSelect.Play (0); SaveGame.instance.LocalSettings.toggleSound = state; TitanAudioManager.instance.player.UpdateMute(SaveGame.instance.LocalSettings.toggleMusic, SaveGame.instance.LocalSettings.toggleSound);};
		// Unlike the audio toggles, this state goes to the NotificationsManager, not the local
		// settings; its progress and final state come back through the events subscribed in
		// OnEnable.
		_notificationsModule.OnStateChanged += state => { TitanAudioManager.GetMainMenuAudio ().uiButtonSelect.Play (0); GameManager.instance.NotificationsManager.NotificationsEnabled = state;};

		// Any platform other than Android, the editor included, gets the iOS container.
		if (Application.platform == RuntimePlatform.Android)
		{
			_androidSettingsContainer.SetActive (true);
			_iosSettingsContainer.SetActive (false);

			_btnFacebookAndroid.SetActive(false);
			_btnGooglePlayLogin.SetActive(false);
			_btnGooglePlayAchievements.SetActive(false);
		}
		else
		{
			_iosSettingsContainer.SetActive (true);
			_androidSettingsContainer.SetActive (false);
		}

		// Only the audio toggles are loaded here; the notification toggle is set from the manager
		// in OnEnable.
		SetUpPopup ();
	}

	private void UpdateNotificationsWorkingLayout(bool committing)
	{
		this._notificationsUpdating.SetActive(committing);
	}

	private void UpdateNotificationsEnabledLayout(bool enabled)
	{
		this._notificationsModule.IsOn = enabled;
	}

	[UsedImplicitly]
	private void OnDestroy()
	{
		FacebookPlugin.accessTokenChanged -= UpdateFacebookButton;
	}

	[UsedImplicitly]
	private void OnEnable()
	{
		// The arguments are placeholders because the handler only reads FacebookPlugin.isLoggedIn;
		// this makes the button match the current login state each time the popup opens.
		UpdateFacebookButton(false, null, null);

		SetGooglePlayButtonsState ();

		// These handlers stay subscribed only while the popup is enabled; OnDisable removes them.
		GameManager.instance.NotificationsManager.OnNotificationWorkingStateChanged += UpdateNotificationsWorkingLayout;
		GameManager.instance.NotificationsManager.OnNotificationEnabledStateChanged += UpdateNotificationsEnabledLayout;

		string translatedText = Strings.Get (StringID.PRIVACY_BUTTON);
		_lblPrivacyBtnIos.text = _lblPrivacyBtnAndroid.text = translatedText;

		// The events only report changes, so the current committing and enabled states are read
		// once here to cover anything that changed while the popup was hidden.
		this.UpdateNotificationsWorkingLayout(GameManager.instance.NotificationsManager.IsCommitting);
		this.UpdateNotificationsEnabledLayout(GameManager.instance.NotificationsManager.NotificationsEnabled);
	}

	[UsedImplicitly]
	private void OnDisable()
	{
		GameManager.instance.NotificationsManager.OnNotificationWorkingStateChanged -= UpdateNotificationsWorkingLayout;
		GameManager.instance.NotificationsManager.OnNotificationEnabledStateChanged -= UpdateNotificationsEnabledLayout;
	}

	private void SetUpPopup()
	{
		_musicModule.IsOn = SaveGame.instance.LocalSettings.toggleMusic;
		_soundEffectsModule.IsOn = SaveGame.instance.LocalSettings.toggleSound;
	}

	private void ButtonClicked(GameObject sender)
	{
		if (sender == _btnFacebookIos || sender == _btnFacebookAndroid)
		{
		}
		else if (sender == _btnPrivacyIos || sender == _btnPrivacyAndroid)
		{
			TitanAudioManager.GetMainMenuAudio().uiButtonSub.Play();
			Wand.OpenPrivacy (OnlineSettingsValues.instance.onlineSettings.data.privacyURL);
		}
		else if(sender == this._btnSecretScreen)
		{
			// Example: counter 0, first click makes it 1, second makes it 2, third click finds 2
			// >= 2, resets to 0 and opens the screen.
			if(this._secretScreenCounter >= SettingsPopup.SECRET_SCREEN_ATTEMPTS)
			{
				this._secretScreenCounter = 0;
				// The container is initialised with the screen object before the screen is
				// activated.
				this._secretScreenContainer.Init(this._secretScreen);
				this._secretScreen.SetActive(true);
			}else
			{
				this._secretScreenCounter++;
			}
		}
		else if(sender == _SupportButton)
		{
			// The support link is opened through the same OpenPrivacy call as the privacy link,
			// just with a different URL from the online settings.
			Wand.OpenPrivacy (OnlineSettingsValues.instance.onlineSettings.data.supportURL);
		}
	}

	private void UpdateFacebookButton(bool didchangeuserid, IFacebookAccessToken oldaccesstoken, IFacebookAccessToken newaccesstoken)
	{
		// Both platform buttons are updated whichever container is showing, so the hidden one is
		// already correct.
		if (FacebookPlugin.isLoggedIn)
		{
			_uiBtnFacebookIos.disabledSprite = _uiBtnFacebookIos.pressedSprite = _uiBtnFacebookIos.normalSprite = _uiBtnFacebookAndroid.disabledSprite = _uiBtnFacebookAndroid.pressedSprite = _uiBtnFacebookAndroid.normalSprite = "btn_settings_privacy";
			_lblFacebookBtnIos.text = _lblFacebookBtnAndroid.text = Strings.Get (StringID.FACEBOOK_BUTTON_LOGOUT);
		}
		else
		{
			_uiBtnFacebookIos.disabledSprite = _uiBtnFacebookIos.pressedSprite = _uiBtnFacebookIos.normalSprite = _uiBtnFacebookAndroid.disabledSprite = _uiBtnFacebookAndroid.pressedSprite = _uiBtnFacebookAndroid.normalSprite = "btn_settings_facebook";
			_lblFacebookBtnIos.text = _lblFacebookBtnAndroid.text = Strings.Get (StringID.FACEBOOK_BUTTON_LOGIN);
		}
	}

	private void SetGooglePlayButtonsState()
	{
		// The label offers logout when already authenticated and login otherwise.
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			_lblGooglePlayLoginButton.text = Strings.Get (StringID.GOOGLE_PLAY_BUTTON_LOGOUT);
			_btnGooglePlayAchievements.SetActive(false);
		}else
		{
			_lblGooglePlayLoginButton.text = Strings.Get (StringID.GOOGLE_PLAY_BUTTON_LOGIN);
			_btnGooglePlayAchievements.SetActive(false);
		}

		_btnGooglePlayLogin.SetActive(false);
	}

	public override void Hide()
	{
		base.Hide ();
		// Runs after the base hide and persists the local settings, so toggle changes made while
		// the popup was open are written to storage when it closes.
		SaveGame.instance.Save (SaveGame.instance.LocalSettings);
	}
}
