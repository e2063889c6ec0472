using System;
using System.Collections;
using System.Collections.Generic;
using Seltalio.Plugins.Ads;

/// <summary>
/// Rewarded video ads over the ad networks of the online settings' video provider list, asked in
/// that order: the first with a video ready plays it. A video seen to the end raises OnVideoWatched
/// a frame later, as callers set it after PlayVideoIfAvailable has returned.
/// </summary>
public class VideoAdsManager : Singleton<VideoAdsManager>
{
    public enum State
    {
        Uninitialized,
        Initialized
    }

    public enum VideoState
    {
        None,
        Caching,
        Cached,
        Playing
    }

    /// <summary>
    /// Set by the caller for the video it plays, and cleared by it once raised.
    /// </summary>
    public Action OnVideoWatched;

    public event Action OnVideoCached;

    public State state { get; private set; }

    public VideoState currentVideoState { get; private set; }

    private readonly List<AdNetwork> _providers = new List<AdNetwork>();
    private AdNetwork _currentProvider;
    private AdNetwork _lastShownProvider;

    public bool isInitialized
    {
        get { return state == State.Initialized; }
    }

    private void Awake()
    {
        TryCachingVideosAgain();
    }

    public bool IsVideoAvailable()
    {
        return currentVideoState == VideoState.Cached;
    }

    /// <summary>
    /// Reads the provider list on first use (the online settings must be loaded), then asks the
    /// providers for a video unless one is ready or on its way.
    /// </summary>
    public void TryCachingVideosAgain()
    {
        if (state == State.Uninitialized)
        {
            foreach (string name in OnlineSettingsValues.instance.onlineSettings.data.videoProvidersList.Split(','))
            {
                if (name.Trim().Length > 0)
                {
                    _providers.Add(new AdNetwork(name.Trim()));
                }
            }
            state = State.Initialized;
        }
        if (currentVideoState == VideoState.None)
        {
            currentVideoState = VideoState.Caching;
            CacheFrom(0);
        }
    }

    private void CacheFrom(int index)
    {
        if (index >= _providers.Count)
        {
            // No provider has a video; the next TryCachingVideosAgain asks them all again.
            _currentProvider = null;
            currentVideoState = VideoState.None;
            return;
        }
        _currentProvider = _providers[index];
        _currentProvider.Cache(AdFormat.Video, cached =>
        {
            if (cached)
            {
                currentVideoState = VideoState.Cached;
                OnVideoCached.SafeInvoke();
            }
            else
            {
                CacheFrom(index + 1);
            }
        });
    }

    /// <summary>
    /// Starts the ready video, if there is one. The video is used up by playing it.
    /// </summary>
    public bool PlayVideoIfAvailable()
    {
        if (!IsVideoAvailable())
        {
            return false;
        }
        currentVideoState = VideoState.Playing;
        _lastShownProvider = _currentProvider;
        _currentProvider.Show(AdFormat.Video, watched =>
        {
            currentVideoState = VideoState.None;
            if (watched)
            {
                StartCoroutine(RaiseVideoWatched());
            }
        });
        return true;
    }

    private IEnumerator RaiseVideoWatched()
    {
        yield return null;
        OnVideoWatched.SafeInvoke();
    }

    public AdNetwork GetLastShownProvider()
    {
        return _lastShownProvider;
    }

    public AdNetwork GetCurrentProvider()
    {
        return _currentProvider;
    }
}
