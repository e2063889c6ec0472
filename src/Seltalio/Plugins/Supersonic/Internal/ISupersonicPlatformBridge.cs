/*
 * Platform bridge for a rewarded video and interstitial plugin, with every event typed as
 * System.Action or System.Action<T>. Init, the integration check, network-state tracking and debug
 * logs apply to both ad types. Each ad type is initialised with an app key and a user id, and
 * availability is queried through IsRewardedVideoAvailable, IsInterstitialReady or a
 * placement-capped check. Show calls come in a plain form and in a form taking a location or
 * placement name. Failure and reward events carry a string, while onVideoAvailabilityChanged
 * carries a bool.
 */
using UnityEngine;

namespace Seltalio.Plugins.Supersonic.Internal {
	public interface ISupersonicPlatformBridge {

		// Rewarded video events.
		event System.Action onRewardedVideoInitSuccess;
		event System.Action<string> onRewardedVideoInitFail;
		event System.Action<string> onRewardedVideoShowFail;
		event System.Action onRewardedVideoAdOpened;
		event System.Action onRewardedVideoAdClosed;
		event System.Action<bool> onVideoAvailabilityChanged;
		event System.Action onVideoStart;
		event System.Action onVideoEnd;
		event System.Action<string> onRewardedVideoAdRewarded;

		// Interstitial events.
		event System.Action onInterstitialInitSuccess;
		event System.Action<string> onInterstitialInitFailed;
		event System.Action onInterstitialReady;
		event System.Action<string> onInterstitialLoadFailed;
		event System.Action onInterstitialOpen;
		event System.Action onInterstitialClose;
		event System.Action onInterstitialShowSuccess;
		event System.Action<string> onInterstitialShowFailed;
		event System.Action onInterstitialClick;

		void Init();
		void ValidateIntegration();
		void ShouldTrackNetworkState( bool shouldTrack );
		void SetDebugLogsEnabled( bool enabled );

		// Rewarded video methods.
		void InitRewardedVideo( string appKey, string userId );
		bool IsRewardedVideoAvailable();
		void ShowRewardedVideo();
		void ShowRewardedVideo( string location );

		// Interstitial methods.
		void InitInterstitial( string appKey, string userId );
		void LoadInterstitial();
		bool IsInterstitialReady();
		bool IsInterstitialPlacementCapped( string placementName );
		void ShowInterstitial();
		void ShowInterstitial( string placementName );
	}
}
