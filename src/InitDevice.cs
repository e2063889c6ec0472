/*
 * Decides at Awake whether the device counts as high-end, exposes that through the static
 * isHighEnd, and sets the target frame rate. In the editor, the device is treated as high-end at
 * 60 fps. Elsewhere, DeviceClassifier.Categorize(yearFlags) returns a year that is compared with
 * androidHighendYear: 60 fps at or above it, 30 fps below.
 */
using UnityEngine;


public class InitDevice : MonoBehaviour {
	
	[SerializeField]
	[Header("Platform")]
    private DeviceClassifier.EYear androidHighendYear = DeviceClassifier.EYear.Y2008;
	[SerializeField]
	private DeviceClassifier.EYear windowsHighendYear = DeviceClassifier.EYear.Y2008;
	
	[Header("Options")]
	[SerializeField]
	private DeviceClassifier.EFlag yearFlags = DeviceClassifier.EFlag.All;
	[Header("iOS specific")]
	[SerializeField]
	private UnityEngine.iOS.DeviceGeneration ioshighend = UnityEngine.iOS.DeviceGeneration.iPhone5;
	
	/// <summary>
	/// Static, so any script can read it after this Awake; before then, it holds the default false.
	/// </summary>
	private static bool _isHighEnd;
	
	public static bool isHighEnd {
      get {return _isHighEnd;}
    }
	 
    void Awake () {
		SetupAndroid();
    }

    void SetupAndroid () {
        if (Application.isEditor) {
			Application.targetFrameRate = 60;

			_isHighEnd = true;
			return;
		}
      
		var maxYear = DeviceClassifier.Categorize(yearFlags);
		// The enums are compared by their underlying int values, and reaching the threshold counts
		// as high-end.
		_isHighEnd = (int)maxYear >= (int)androidHighendYear;
		
		if (_isHighEnd) {
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 30;
		}

    }
    
    void SetupiOS () {
        if (Application.isEditor) {
			_isHighEnd = true;
			return;
		}
    }
    
	void SetupWindowsStore () {
		if (Application.isEditor) {
			_isHighEnd = true;
			return;
		}
		
		var maxYear = DeviceClassifier.Categorize(yearFlags);
		_isHighEnd = (int)maxYear >= (int)windowsHighendYear;
		
		if (!_isHighEnd) {
			QualitySettings.antiAliasing = 0;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}
		
		Application.targetFrameRate = 60;
	}
}
