/*
 * Platform bridge for an ad and virtual-currency plugin. Initialize takes an app id, an app key
 * and an event name, and full-screen ads are fetched and then shown through separate calls.
 * GetPoints and SpendPoints query and spend currency. Every method returns void, so outcomes
 * arrive through the events, each with its own delegate type. Results and amounts come as strings,
 * while the two points error delegates carry no arguments.
 */
using UnityEngine;
using Seltalio.Monetization.Tapjoy.Internal;

namespace Seltalio.Monetization.Tapjoy.Internal {
    public interface ITapjoyBridge {
        event TapjoyConnectEvent onConnect;
        event TapjoyGetFullScreenAdResponseEvent onGetFullScreenAdResponse;
        event TapjoyViewDidAppearEvent onViewDidAppear;
        event TapjoyViewDidDisappearEvent onViewDidDisappear;
        event TapjoyViewWillAppearEvent onViewWillAppear;
        event TapjoyViewWillDisappearEvent onViewWillDisappear;
        event TapjoyVideoStartEvent onVideoStart;
        event TapjoyVideoErrorEvent onVideoError;
        event TapjoyVideoCompleteEvent onVideoComplete;
        // Virtual Currency Events
        event TapjoyEarnedPointsEvent onEarnedPoints;
        event TapjoyGetPointsEvent onGetPoints;
        event TapjoyGetPointsErrorEvent onGetPointsError;
        event TapjoySpendPointsEvent onSpendPoints;
        event TapjoySpendPointsErrorEvent onSpendPointsError;

        void Initialize ( string appID, string appKey, string eventName );
        void GetFullScreenAd ();
        void ShowFullScreenAd ();

        void GetPoints ();
        /// <summary>
        /// The amount is an int here, while the points events report amounts as strings.
        /// </summary>
        void SpendPoints ( int amount );
    }

    public delegate void TapjoyConnectEvent ( string result );
    public delegate void TapjoyGetFullScreenAdResponseEvent ( string result );
    public delegate void TapjoyViewDidAppearEvent ( string viewType );
    public delegate void TapjoyViewDidDisappearEvent ( string viewType );
    public delegate void TapjoyViewWillAppearEvent ( string viewType );
    public delegate void TapjoyViewWillDisappearEvent ( string viewType );
    public delegate void TapjoyVideoStartEvent ();
    public delegate void TapjoyVideoErrorEvent ( string error );
    public delegate void TapjoyVideoCompleteEvent ();
    /// <summary>
    /// The amount arrives as a string, so a handler that needs a number has to parse it.
    /// </summary>
    public delegate void TapjoyEarnedPointsEvent ( string amount );
    public delegate void TapjoyGetPointsEvent ( string amount );
    public delegate void TapjoyGetPointsErrorEvent ();
    public delegate void TapjoySpendPointsEvent ( string amount );
    public delegate void TapjoySpendPointsErrorEvent ();
}
