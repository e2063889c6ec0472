/*
 * Internal platform bridge for device queries and actions. It covers storage paths, device,
 * bundle, locale, OS and build identifiers, the keyboard return type, native popups with a
 * dismissal callback, and the clipboard. It also reports memory, battery and disk figures and a
 * back-button flag, plus Android-only and iOS-only queries.
 */
using UnityEngine;
using System;
using Seltalio.Plugins.DeviceUtility;
using Seltalio.Plugins.DeviceUtility.Internal;

namespace Seltalio.Plugins.DeviceUtility.Internal
{
    internal interface IDeviceUtilityPlatformBridge
    {
        void SetDeviceUtilityDebugEnabled(bool val);
        string GetUserDataPath();
        string GetCachePath();
        string GetDeviceIdentifier();
        string GetBundleVersion();
        string GetLocale();
        string GetOSVersion();
        string GetOSIdentifier();
        string GetBuildIdentifier();
        void SetKeyboardReturnType(int returnKeyType);

        /// <summary>
        /// Besides the dismiss button, up to two more buttons can be named, and onDismissed
        /// receives a string when the popup closes.
        /// </summary>
        void ShowNativePopup(string title, string message, string dismissButton, string optionalButton1, string optionalButton2, Action<string> onDismissed);
        void SetDeviceClipBoard(string text);
        int GetDeviceFreeMemory();
        int GetCurrentMemoryUsage();
        int GetPeakMemoryUsage();
        int GetMemoryUsageLimit();
        int GetBatteryLevel();
        int GetFreeDiskSpace();
        int GetTotalDiskSpace();
        bool hasPhysicalBackButton { get; }

        // Android specific
        string GetAndroidExternalSavePath();
        int GetAndroidApiLevel();
        int GetAndroidVersionCode();
        string GetAndroidAdvertisingID();
        bool isKindleDevice { get; }
        bool isFlexionDevice { get; }

        // iOS specific
        bool GetIOSOtherAudioPlaying();
    }
}
