/*
 * Shows a shop bundle that is unlocked by watching a video ad, with a watch button whose state
 * follows ad availability. Awake wires the button to the bound container's OnWatch, subscribes
 * UpdateButtonState to the ad manager's cache event, and puts a spinner on the button label.
 * OnDestroy removes that subscription. SetCell binds a container, fills the texts and icons, and
 * updates the button.
 */
using UnityEngine;

public class VideoBundleCellMisc : MonoBehaviour {

	[SerializeField]
	private UILabel _lblBundleName;
	[SerializeField]
	private UILabel _lblBundleDescription;
	[SerializeField]
	private UIMappings.ListOfSpriteList icons;
	[SerializeField]
	private GameObject _watchVideoButton;
	[SerializeField]
	private UILabel _lblWatchVideo;

	private SpinnerModule _spinner;
	/// <summary>
	/// The field starts as an empty container so the click handler has an object to read before the
	/// first SetCell.
	/// </summary>
	private ShopMiscContainer.MiscListAdapter.VideoBundleContainer current = new ShopMiscContainer.MiscListAdapter.VideoBundleContainer();

	void Awake() 
	{
		UIEventListener.Get(_watchVideoButton).onClick += delegate(GameObject go) {
			this.current.OnWatch.SafeInvoke(this.current.bundle);
		};

		VideoAdsManager.instance.OnVideoCached += this.UpdateButtonState;

		this._spinner = UIController.ScreenManager.UIScreen.CreateModule<SpinnerModule>(this._lblWatchVideo.gameObject, null);
	}

	public void SetCell(ShopMiscContainer.MiscListAdapter.VideoBundleContainer bundlecontainer)
	{
		this.current = bundlecontainer;

		this._lblBundleName.text = this.current.bundle.localizedName;
		// The description is a format string whose placeholder is filled with 1.
		this._lblBundleDescription.text = string.Format(this.current.bundle.localizedDescription, 1);
		this.UpdateButtonState();

		icons.Populate(this.current.bundle.icons);
	}

	private void OnDestroy()
	{
		VideoAdsManager.instance.OnVideoCached -= this.UpdateButtonState;
	}

	private void UpdateButtonState()
	{
		// When an ad is ready, the spinner is hidden, the label is shown and the collider is
		// enabled so the button can be clicked.
		if (VideoAdsManager.instance.IsVideoAvailable())
		{
			this._lblWatchVideo.text = Strings.Get(StringID.BOOSTER_WATCH_VIDEO);
			_spinner.gameObject.SetActive(false);
			_lblWatchVideo.enabled = true;
			this._watchVideoButton.GetComponent<Collider>().enabled = true;
		}
		else
		{
			// With no ad, the spinner runs, the label is hidden and the collider is off. A later
			// cache event calls this method again.
			_spinner.Show(null);
			this._lblWatchVideo.enabled = false;
			
			this._watchVideoButton.GetComponent<Collider>().enabled = false;
			
			// No ad loaded within 5 sec. Remove spinner for invalid state and show error-message.
			this.Delay(5.0f, () =>
			{
				// Availability is checked again after the delay. The collider stays off, so "No
				// Video" appears as a label that can't be clicked.
				if (VideoAdsManager.instance.IsVideoAvailable() == false)
				{
					_spinner.gameObject.SetActive(false);

					_lblWatchVideo.text = "No Video";
					_lblWatchVideo.enabled = true;
				}
			});
		}
	}
}
