/*
 * Platform bridge for a video ad plugin. InitVungle returns a bool, ads play either plainly or
 * with an options dictionary, and cached-ad availability can be queried. OnPause and OnResume take
 * no arguments. Events report ad start, a cached ad becoming available, the view finishing with an
 * isCompletedView string, unavailability with a result string, and the product sheet closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Seltalio.Plugins.Vungle.Internal {
    public interface IVunglePlatformBridge {
        event VungleAdStartEvent onAdStart;
        event VungleCachedAdAvailableEvent onCachedAdAvailable;
        event VungleVideoViewFinishedEvent onVideoViewFinished;
        event VungleAdUnavailableEvent onAdUnavailable;
        event VungleWillCloseProductSheet onWillCloseProductSheet;

        bool InitVungle(string appId);
        void PlayAd();
        void PlayAdWithOptions(IDictionary optionsData);
        bool IsCachedAdAvailable();
        void OnPause();
        void OnResume();
    }

    public delegate void VungleAdStartEvent();
    public delegate void VungleAdEndEvent();
    public delegate void VungleCachedAdAvailableEvent();
    public delegate void VungleVideoViewFinishedEvent(string isCompletedView);
    public delegate void VungleAdUnavailableEvent(string result);
    public delegate void VungleWillCloseProductSheet();
}
