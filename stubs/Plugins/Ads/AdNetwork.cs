// Stand-in for the ad networks' SDKs behind the game's VideoAdsManager and ScreenAdsManager (video
// and interstitial ads): every network the game names is on this device and always has an ad of
// either format ready; showing one draws nothing and reports it seen to the end.
using System;

namespace Seltalio.Plugins.Ads {
    public enum AdFormat { Video, Interstitial }

    public class AdNetwork {
        /// <summary>The network's name, as the game's settings list it.</summary>
        public readonly string id;

        public AdNetwork(string id) { this.id = id; }

        /// <summary>Loads an ad of the format; done tells whether one is ready.</summary>
        public void Cache(AdFormat format, Action<bool> done) { if (done != null) done(true); }

        /// <summary>Plays an ad of the format; finished tells whether it was seen to the end.</summary>
        public void Show(AdFormat format, Action<bool> finished) { if (finished != null) finished(true); }
    }
}
