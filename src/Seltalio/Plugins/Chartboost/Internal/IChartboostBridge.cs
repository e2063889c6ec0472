/*
 * Platform bridge for an interstitial ad plugin. StartSession takes an app id and a signature, and
 * interstitials are cached, checked and shown. Boolean setters control requesting, display and
 * first-session requests. All six events share one delegate that passes a location string.
 */
using UnityEngine;

using Seltalio.Plugins.Chartboost;

namespace Seltalio.Plugins.Chartboost.Internal
{
    public interface IChartboostPlatformBridge
    {
        event ChartboostLocationCallback didCacheInterstitial;
        event ChartboostLocationCallback didFailToLoadInterstitial;
        event ChartboostLocationCallback didDismissInterstitial;
        event ChartboostLocationCallback didCloseInterstitial;
        event ChartboostLocationCallback didClickInterstitial;
        event ChartboostLocationCallback didShowInterstitial;

        void StartSession(string appId, string appSignature);

        // Interstitials
        void CacheInterstitial(); // from server
        void ShowInterstitial();
        bool HasCachedInterstitial();
        void SetShouldRequestInterstitial(bool val);
        void SetShouldDisplayInterstitial(bool val);
        void SetShouldRequestInterstitialsInFirstSession(bool val);

    }

    public delegate void ChartboostLocationCallback(string location);
}
