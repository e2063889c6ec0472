using System.IO;
using System.Collections.Generic;
using System;
using System.Text;
using Seltalio.Common;
using Seltalio.Common.Facebook;
using Seltalio.Common.UI;
using Seltalio.Common.Utility;
using Seltalio.Plugins.DeviceUtility;
using Magic;

using UnityEngine;

public class SecretScreenContainer : MonoBehaviour 
{
	// List containing how many cells should contain the Secret content, it should contain elements as the SecretCellObject class
	
	private List<SecretListAdapter.SecretCellObject> _contentList = new List<SecretListAdapter.SecretCellObject>();
	
	// List view reference
	
	[SerializeField] private ScrollView _listView;
	
	// Scroll Panel
	
	[SerializeField] private UIPanel _scrollPanel;
	
	// Cell to be instantiated for each content cell
	
	[SerializeField] private TextCellSecretScreenList _textCell;
	
	// Cell to be instantiated to hold the secret data, it contains a line for Title and the DATA itself
	
	[SerializeField] private SecretScreenListCell _listCell;
	
	// Green button to Close the Secret Screen
	
	[SerializeField] private GameObject _btnCloseSecretScreen;
	
	// Button to Copy All Text from Secret Screen to Clipboard

	[SerializeField] private GameObject _btnCopyText;
	
	[SerializeField] private UILabel _btnCopyTextLabel;
	
	[SerializeField] private GameObject _btnPlugins;
	[SerializeField] private GameObject _btnGeneral;
	[SerializeField] private GameObject _btnDevice;
	[SerializeField] private GameObject _btnTime;
	[SerializeField] private GameObject _btnHardware;
	
	[SerializeField] private UILabelStylesData labelStylesData;
	
	private Color _whiteColor;
	
	// List Adapter (this is how the list contents are filled in the listview)
	SecretListAdapter _adapter;
	
	// Variable which stores game object which should be closed when closing Secret Screen
	
	GameObject _parentHolder;

	// Content to be copied to clipboard, string builder is used to add line endings between each string
	
	StringBuilder _infoToBeCopiedToClipboard;
	
	const string HEADER_PLUGIN = "Plugin Information";
	const string HEADER_GENERAL = "General Information";
	const string HEADER_DEVICE = "Device Information";
	const string HEADER_TIME = "Time";
	const string HEADER_HARDWARE = "Hardware";
	
	/// <summary>
	/// Must be called before the close button is used, because closing deactivates this stored
	/// object.
	/// </summary>
	public void Init(GameObject parent)
	{
		_parentHolder = parent;
	}
	
	/// <summary>
	/// The adapter must be created after the anchors update and before SetScrollData. The list view
	/// reads the content list through the adapter, so filling the list after SetAdapter still shows
	/// every entry.
	/// </summary>
	void Awake()
	{
		// Cached once so the copy-button fade can return to the style's white instead of a
		// hard-coded colour.
		_whiteColor = labelStylesData.GetColorAndEffectsStyle("White").ColorTint;
		
		// Add Listeners
		UIEventListener.Get(_btnCloseSecretScreen).onClick += ButtonClicked;
		UIEventListener.Get(_btnCopyText).onClick += ButtonClicked;
		UIEventListener.Get(_btnPlugins).onClick += ButtonClicked;
		UIEventListener.Get(_btnGeneral).onClick += ButtonClicked;
		UIEventListener.Get(_btnDevice).onClick += ButtonClicked;
		UIEventListener.Get(_btnTime).onClick += ButtonClicked;
		UIEventListener.Get(_btnHardware).onClick += ButtonClicked;
		_listView.rootPanel.UpdateAnchors();
		// Configure adapter and bind it to the ListView
		_adapter = new SecretListAdapter(_contentList, _listView, _listCell.gameObject, _textCell.gameObject); 
		
		// Attach bound object list (this is how sizes are calculated: how many cells to be instantiated)
		_listView.SetAdapter(_adapter);
		
		// Set content to be shown in the List
		SetScrollData();
	}
	
	/// <summary>
	/// One handler serves every button; the sender is compared by reference against each serialized
	/// button object.
	/// </summary>
	void ButtonClicked(GameObject sender)
	{
		if(sender == _btnCloseSecretScreen)
		{
			_parentHolder.SetActive(false);
		}
		else if(sender == _btnCopyText)
		{
			CopyToClipboard();
		}
		else if(sender == _btnPlugins)
		{
			// Jumps so that the section header sits at the top of the list with no offset.
			_listView.SetSelection(GetSubtitleIndexInTheList(HEADER_PLUGIN), ContainerPivot.Top, 0f);
		}
		else if(sender == _btnGeneral)
		{
			_listView.SetSelection(GetSubtitleIndexInTheList(HEADER_GENERAL), ContainerPivot.Top, 0f);
		}
		else if(sender == _btnDevice)
		{
			_listView.SetSelection(GetSubtitleIndexInTheList(HEADER_DEVICE), ContainerPivot.Top, 0f);
		}
		else if(sender == _btnTime)
		{
			_listView.SetSelection(GetSubtitleIndexInTheList(HEADER_TIME), ContainerPivot.Top, 0f);
		}
		else if(sender == _btnHardware)
		{
			_listView.SetSelection(GetSubtitleIndexInTheList(HEADER_HARDWARE), ContainerPivot.Top, 0f);
		}
		
	}
	
	/// <summary>
	/// Returns the index of the last header cell whose text matches, or -1 when none matches. Data
	/// cells are ignored even if their header field happens to match.
	/// </summary>
	int GetSubtitleIndexInTheList(string subtitle)
	{
		int Index = -1;
		
		if(_contentList != null)
		{
			for(int i = 0; i < _contentList.Count; i++)
			{
				if(_contentList[i].isTextCell == true)
				{
					if(_contentList[i].header == subtitle)
					{
						Index = i;
					}
				}		
			}
		}
		
		return Index;
	}
	
	/// <summary>
	/// Sections are appended in this order, and the jump buttons rely on each header being present
	/// in the list. The list is filled once, from Awake, so the values are a snapshot taken when
	/// the screen is created.
	/// </summary>
	void SetScrollData()
	{
		_scrollPanel.UpdateAnchors();
		AddPluginData();
		
		AddGeneralData();
		AddDeviceData();
		
		AddTimeData();
		AddHardwareData();
		
		// Scroll to specific part of the List
		_listView.SetSelection(0,ContainerPivot.Top);
		
	}
	
	// Copy all Text from Secret Screen to Clipboard
	void CopyToClipboard()
	{
	    // Rebuilt on every press so the clipboard reflects the current list rather than appending
	    // to an earlier copy.
	    _infoToBeCopiedToClipboard = new StringBuilder();
		
		// Only data cells are copied; section headers are skipped, so each clipboard line reads
		// "Title: Data".
		foreach(SecretListAdapter.SecretCellObject secret in _contentList)
		{
			if(secret.isTextCell == false)
			{
				_infoToBeCopiedToClipboard.Append(secret.title + ": " +secret.data);
				_infoToBeCopiedToClipboard.Append(Environment.NewLine);
				
			}
		}
		
		DeviceUtility.SetDeviceClipBoard(_infoToBeCopiedToClipboard.ToString());
	
		// Disabling the collider blocks further clicks until the feedback animation re-enables it.
		_btnCopyText.GetComponent<Collider>().enabled = false;
		_btnCopyTextLabel.text = "Text Copied";
		// Two chained 0.3 second delays fade the label from white to yellow and back; the collider
		// stays disabled until the second delay completes, so repeated taps cannot start
		// overlapping fades.
		this.Delay(0.3f, ()=>
		{
		    this.Delay(0.3f, ()=>
			{
				_btnCopyText.GetComponent<Collider>().enabled = true;
				_btnCopyTextLabel.text = "Copy Text";
			},(f)=>
			{
				_btnCopyTextLabel.color = Color.Lerp(Color.yellow, _whiteColor, f);
			});
		},(f)=>
		{
			_btnCopyTextLabel.color = Color.Lerp(_whiteColor, Color.yellow, f);
		});
	}
	
	// *************** CATEGORIES FUNCTION

	// Functions to add data according to sections of Secret Screen (e.g. Device Info, Plugin INfo, General Info)
	// _contentList.Add is the function to add a single cell and data to the list
	void AddPluginData()
	{
		// The first cell of each section is a header cell, marked with isTextCell, whose header
		// text the section buttons search for.
		_contentList.Add(new SecretListAdapter.SecretCellObject{header = HEADER_PLUGIN, isTextCell = true});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Facebook ID", data = GetFacebookID()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "LIP", data = GetLastInterstitialProvider()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "CIP", data = GetCurrentInterstitialProvider()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "LVP", data = GetLastVideoProvider()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "CVP", data = GetCurrentVideoProvider()});
	}

	void AddGeneralData()
	{
		_contentList.Add(new SecretListAdapter.SecretCellObject{header = HEADER_GENERAL, isTextCell = true});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Bundle Version", data = DeviceUtility.GetBundleVersion()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Environment", data = Globals.serverState.ToString()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "IAP Legacy", data = "None"});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "IAP Cons", data = "None"});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "IAP Noncons", data = "None"});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "IAP Restore", data = "None"});

		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Initial Date Installed", data = GetInitialInstallDate()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Player ID", data = GameManager.instance.PlayerProfile.Model.PlayerId});
		// Only the hash codes of the server and CDN URLs are shown, not the URLs themselves.
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "PSH", data = Globals.serverSettings.SERVER_URL.GetHashCode().ToString()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "CDN", data = OnlineSettingsValues.instance.onlineSettings.data.cdnBaseUrl.GetHashCode().ToString()});
	}
	
	void AddDeviceData()
	{
		_contentList.Add(new SecretListAdapter.SecretCellObject{header = HEADER_DEVICE, isTextCell = true});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Device Model", data = SystemInfo.deviceModel});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Device Name", data = SystemInfo.deviceName});
		
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Operating System", data = SystemInfo.operatingSystem});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Device Locale", data =  DeviceUtility.GetLocale() });
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "System Language", data = Application.systemLanguage.ToString()});
		// The two platform checks are exclusive, so at most one of these rows appears.
		if(Application.platform ==  RuntimePlatform.Android)
		{
			_contentList.Add(new SecretListAdapter.SecretCellObject{title = "RD", data = CheckForRootedDevice()});
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_contentList.Add(new SecretListAdapter.SecretCellObject{title = "JD", data = CheckForJailbrokenDevice()});
		}
		
	}
	
	void AddTimeData()
	{
		_contentList.Add(new SecretListAdapter.SecretCellObject{header = HEADER_TIME, isTextCell = true});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Device Timezone", data = GetTimezone() });	
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Device Time", data = DateTime.Now.ToString()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Server Time", data = GameManager.instance.Server.ServerTime.ToString()});
	}
	
	void AddHardwareData()
	{
		_contentList.Add(new SecretListAdapter.SecretCellObject{header = HEADER_HARDWARE, isTextCell = true});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "System Total Memory", data = SystemInfo.systemMemorySize.ToString()+ " MB"});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "System Memory Free", data = GetCurrentFreeMemory()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "App Mem Usage / Allowed", data = GetApplicationMemoryUsage()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "CPU", data = SystemInfo.processorType});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "GPU", data = SystemInfo.graphicsDeviceName});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Screen DPI", data = GetScreenDPI()});
		_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Battery Level", data = GetBatteryLevel()});
		// The disk space row is added only on iOS.
		if(Application.platform ==  RuntimePlatform.IPhonePlayer)
		{
			_contentList.Add(new SecretListAdapter.SecretCellObject{title = "Free / Total Disk Space", data = GetDiskSpace()});
		}
	}
	
	// ************** END OF CATEGORIES BEGIN OF GETTING INFORMATIONS
	
	string GetFacebookID()
	{
		string facebookID;
		
		if(FacebookPlugin.isLoggedIn == true)
		{
			facebookID = FacebookPlugin.instance.profile.userID;
		}
		else
		{
			facebookID = "Not logged in to Facebook";
		}
		
		return facebookID;
	}
	
	string GetLastInterstitialProvider()
    {
        var providerName = ScreenAdsManager.instance.GetLastShownProvider();
        // Only the first two characters of the provider name are shown, and a null name becomes
        // "None".
        return providerName == null ? "None" : providerName.Substring(0, 2);
    }

    string GetCurrentInterstitialProvider()
    {
        bool isCached, isCaching;
        // A provider that is caching overrides the cached or uncached label.
        var providerName = ScreenAdsManager.instance.GetCurrentProvider(out isCached, out isCaching);
        if (providerName == null)
        {
            return "None";
        }
        var cacheStatus = isCached ? "Cached" : "Uncached";
        if (isCaching)
        {
            cacheStatus = "Chaching";
        }
        providerName = providerName.Substring(0, 2) + " (" + cacheStatus + ")";
        return providerName;
    }

    string GetLastVideoProvider()
    {
        var provider = VideoAdsManager.instance.GetLastShownProvider();
        return provider == null ? "None" : provider.id.Substring(0, 2);
    }

    string GetCurrentVideoProvider()
    {
        var vidstate = VideoAdsManager.instance.currentVideoState;
        var state = VideoAdsManager.instance.state;

        var provider = VideoAdsManager.instance.GetCurrentProvider();
        if (provider == null)
        {
            return "None";
        }

        // Drops everything up to and including the first '.', so a value such as "A.B" is shown as
        // "B". A value with no '.' is kept whole, because IndexOf returns -1.
        var vidstateName = vidstate.ToString();
        vidstateName = vidstateName.Substring(vidstateName.IndexOf('.') + 1);
        var stateName = state.ToString().Substring(vidstateName.IndexOf('.') + 1);

        var providerName = provider.id.Substring(0, 2) + " (" + vidstateName + ") (" + stateName + ")";
        return providerName;
    }
	
	string GetInitialInstallDate()
	{
		return SaveGame.instance.LocalSettings.installDateTime.ToString();
	}
	
	/// <summary>
	/// Reports "Yes" as soon as a file named "su" exists in any of the listed directories, and
	/// stops checking at the first hit.
	/// </summary>
	string CheckForRootedDevice()
	{
		bool rooted = false;
		string[] paths = {
			"/sbin/", "/system/bin/", "/system/xbin/",
			"/data/local/xbin/", "/data/local/bin/",
			"/system/sd/xbin/", "/system/bin/failsafe/",
			"/data/local/",
		};
		foreach (string path in paths) {
			if (File.Exists(path + "su")) {
				rooted = true;
				break;
			}
		}
		
		string rootedStatus;
		
		if(rooted == true)
		{
			rootedStatus = "Yes";
		}
		else
		{
			rootedStatus = "No";
		}
		return rootedStatus;
	}
	
	/// <summary>
	/// Reports "Yes" only when /bin/bash exists.
	/// </summary>
	string CheckForJailbrokenDevice()
	{
		bool broken = false;
		if (File.Exists("/bin/bash"))
		{
			broken = true;
		}
		string jailbrokenStatus;
		
		if(broken == true)
		{
			jailbrokenStatus = "Yes";		
		}
		else
		{
			jailbrokenStatus = "No";
		}
		
		return jailbrokenStatus;
		
	}

	string GetTimezone()
	{
		// Whole-hour offset with a sign. For example, +2 gives "GMT+02:00" and -5 gives
		// "GMT-05:00". Zero takes the else branch and gives "GMT00:00", because the format string
		// adds no sign.
		double deviceTimezone = TimeUtility.GetCurrentTimeZoneUTCOffset(DateTime.Now).TotalHours;
		
		string timezoneStr;
		
		if(deviceTimezone > 0)
		{
			timezoneStr = "GMT+" + deviceTimezone.ToString("00") + ":00";
		}
		else
		{
			timezoneStr = "GMT" + deviceTimezone.ToString("00") + ":00";
		}
		
		return timezoneStr;
	}
	
	string GetCurrentFreeMemory()
	{
		var freeMemory = DeviceUtility.GetDeviceFreeMemory();
		
		// A value of zero is treated as "not available" from the plugin.
		if(freeMemory == 0)
		{
			return "Unknown";
		}
		
		return freeMemory + " MB";
	}
	
	string GetApplicationMemoryUsage()
	{
		var memoryUsage = DeviceUtility.GetCurrentMemoryUsage();
		var memoryUsageLimit = DeviceUtility.GetMemoryUsageLimit();
		
		string memoryUsageStr = memoryUsage + " MB";
		string memoryUsageLimitStr = memoryUsageLimit + " MB";
		
		// Each half falls back to "Unknown" on its own, so the result can read "120 MB / Unknown".
		if(memoryUsage == 0)
		{
			memoryUsageStr = "Unknown";
		}
		
		if(memoryUsageLimit == 0)
		{
			memoryUsageLimitStr = "Unknown";
		}
		
		

		return memoryUsageStr + " / " + memoryUsageLimitStr;
	}
	
	string GetScreenDPI()
	{
		// Unity reports 0 when the DPI cannot be determined.
		if(Screen.dpi == 0)
		{
			return "Unknown";
		}
		
		return Screen.dpi + " DPI";
	}
	
	string GetBatteryLevel()
	{
		var batteryLevel = DeviceUtility.GetBatteryLevel();
		
		// -1 is the "unavailable" value for battery level here.
		if(batteryLevel == -1)
		{
			return "Unknown";
		}
		
		return batteryLevel + "%";
	}
	
	string GetDiskSpace()
	{
		// The disk values are divided by 1024 before formatting. For example, 2048 becomes "2.00
		// GB".
		var deviceFreeDiskSpace = DeviceUtility.GetFreeDiskSpace() / 1024.0f;
		var deviceTotalDiskSpace = DeviceUtility.GetTotalDiskSpace() / 1024.0f;
		
		// Round off to 2 decimal places
		var deviceFreeDiskSpaceStr = string.Format("{0:F2}", deviceFreeDiskSpace);
		var deviceTotalDiskSpaceStr = string.Format("{0:F2}", deviceTotalDiskSpace);
		
		deviceFreeDiskSpaceStr += " GB";
		deviceTotalDiskSpaceStr += " GB";
		
		if(deviceFreeDiskSpace == -1)
		{
			deviceFreeDiskSpaceStr = "Unknown";
		}
		if(deviceTotalDiskSpace == -1)
		{
			deviceTotalDiskSpaceStr = "Unknown"; 
		}

		return deviceFreeDiskSpaceStr + " / " + deviceTotalDiskSpaceStr;
	}
	
	// ********** END OF GET INFORMATIONS

	// List Adapter class for Secret Screen (used to bind each cell of the List and Data for the List)
	public class SecretListAdapter : ListAdapter<SecretListAdapter.SecretCellObject>
	{
		// Constant Numbers for cell type, currently there are only 2 cell types
		const int SECRET_CELL = 1;
		const int TEXT_CELL = 2;
		
		// Two types of cell can be used. One is TEXT_CELL that should take the whole width of the scrollview and is used to separate sections.
		// Second type is to more data cells that contain two labels, one holding TITLE and other holding DATA;

		GameObject secretCellPrefab; // DATA cell - contains 2 labels, first holds the TITLE for the Data, Second one holds the DATA value
		GameObject textCellPrefab; // TEXT cell - takes the whole width of the scrollview, holds huge bold title for a section in 'Plugin Information', 'General Information', etc

		ScrollView secretScroll; // to determine the width of the scrollview to set the size of the TextCell to the full width
		
		public SecretListAdapter(List<SecretCellObject> secretList, ScrollView secretScrollT, GameObject secretCell, GameObject textCellT)
			: base(secretList)
		{
			secretCellPrefab = secretCell;
			textCellPrefab = textCellT;
			secretScroll = secretScrollT;
		}
		
		public override int GetModelType(int index)
		{	
			// The type decides which pooled container can be reused for an index, so header cells
			// and data cells never share a container.
			return GetItem(index).isTextCell ? TEXT_CELL : SECRET_CELL; // look instanciate container type
		}
		
		/// <summary>
		/// When the container is null, a new one is built from the matching prefab, sized to the
		/// scroll panel's full width, with its cell component cached in the tag. Text is then set
		/// on every call, so reused containers are always rebound to the current item.
		/// </summary>
		public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
		{
			SecretCellObject secret = GetItem(dataIndex);
			
			if(container == null)
			{
				if(secret.isTextCell == false)
				{
					container = new Container (secretCellPrefab);
					container.model.GetComponent<UIWidget> ().width = (int)secretScroll.rootPanel.width;

					SecretScreenListCell secretCell = container.model.GetComponent<SecretScreenListCell>();
					container.tag = secretCell;
				}
				if(secret.isTextCell == true)
				{
					container = new Container (textCellPrefab);
					container.model.GetComponent<UIWidget> ().width = (int)secretScroll.rootPanel.width;

					TextCellSecretScreenList textCell = container.model.GetComponent<TextCellSecretScreenList>();
					container.tag = textCell;
				}
				
			}
			
			if(secret.isTextCell == false)
			{
				SecretCellObject secretData = GetItem (dataIndex); 
				// The cast depends on the tag having been set by the same cell type, which
				// GetModelType ensures.
				SecretScreenListCell secretCell = (SecretScreenListCell)container.tag;
				secretCell.SetCell(secretData.title, secretData.data);
			}
			
			if(secret.isTextCell == true)
			{
				SecretCellObject secretData = GetItem (dataIndex); 
				TextCellSecretScreenList textCell = (TextCellSecretScreenList)container.tag;
				textCell.SetCell(secretData.header);
			}

			return container;
		}		
		
		// Basic class to hold the content, isTextCell if bool to check if it should have two lines for DATA CELLS or a single line for text cell
		
		public class SecretCellObject
		{
			/// <summary>
			/// Data cells use title and data, and header cells use header. Fields not used by a
			/// cell keep their empty-string defaults.
			/// </summary>
			public bool isTextCell = false; // to check if it's a text cell or a data cell, to determine which cell to instantiate
			public string title = string.Empty; 
			public string data = string.Empty;
			public string header = string.Empty;
		}
	}
}
