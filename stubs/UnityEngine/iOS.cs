// Stand-in for UnityEngine.iOS.DeviceGeneration (Unity engine): the iOS device models; the player is
// an Android device, so no value is ever reported, but the game names one in a serialized field.
namespace UnityEngine.iOS {
    public enum DeviceGeneration { iPhone5 = 13 }
}
