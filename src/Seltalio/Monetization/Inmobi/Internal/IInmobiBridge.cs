/*
 * Platform bridge for an ad plugin. Init takes an app id, the cache, show and check calls each
 * take a key and an app id, and every callback event passes a key string.
 */
using UnityEngine;

namespace Seltalio.Monetization.Inmobi.Internal {
    public interface IInmobiPlatformBridge {
        event InmobiCallback didCacheAd;
        event InmobiCallback didFailToLoadAd;
        event InmobiCallback didDismissAd;
        event InmobiCallback willShowAd;
        event InmobiCallback didCompleteIncentive;

        void Init( string appId );

        void CacheAd( string key, string appId ); // incentivized

        void ShowAd( string key, string appId ); // incentivized

        bool HasCachedAd( string key, string appId ); // incentivized
    }

    public delegate void InmobiCallback( string key );
}
