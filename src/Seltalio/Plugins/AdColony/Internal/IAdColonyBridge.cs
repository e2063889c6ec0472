/*
 * Platform bridge for a video ad plugin. It is configured with an app id and zone ids, plays a
 * zone's ad with pre and post popup flags, and checks reward availability per zone. Three events
 * report reward success, the end of an attempt and the start of an ad.
 */
using UnityEngine;

namespace Seltalio.Plugins.AdColony.Internal {
    public interface IAdColonyPlatformBridge {
        event AdColonyV4VCRewardEvent onV4VCReward;
        event AdColonyAdAttemptFinishEvent onAdAttemptFinished;
        event AdColonyAdStartEvent onAdStarted;

        void Configure ( string appID, string[] zoneIDs );
        void PlayVideoAdForZoneWithPopups ( string zoneID, bool prePopupV4VC, bool postPopupV4VC );
        bool IsVirtualCurrencyRewardAvailable ( string zoneID );
    }

    public delegate void AdColonyV4VCRewardEvent ( bool success );
    public delegate void AdColonyAdAttemptFinishEvent ();
    public delegate void AdColonyAdStartEvent ();
}
