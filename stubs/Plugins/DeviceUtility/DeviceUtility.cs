// Stand-in for Seltalio.Plugins.DeviceUtility.DeviceUtility (native device plugin): the values of
// this headless device. The version is the app's, the locale en_US, the id fixed; the clipboard is
// set and never read back; memory, battery and disk figures are the plugin's "not available" answers (0 for
// memory, -1 otherwise), as the device has no such readings.
using UnityEngine;

namespace Seltalio.Plugins.DeviceUtility {
    public static class DeviceUtility {
        public static string GetBundleVersion() { return Application.version; }
        public static string GetLocale() { return "en_US"; }
        public static string GetDeviceIdentifier() { return SystemInfo.deviceUniqueIdentifier; }
        public static void SetDeviceClipBoard(string text) { }

        public static int GetDeviceFreeMemory() { return 0; }
        public static int GetCurrentMemoryUsage() { return 0; }
        public static int GetMemoryUsageLimit() { return 0; }
        public static int GetBatteryLevel() { return -1; }
        public static int GetFreeDiskSpace() { return -1; }
        public static int GetTotalDiskSpace() { return -1; }
    }
}
