using System.Linq;
using Seltalio.Plugins.Ads;

/// <summary>
/// Interstitial ads between screens, from the ad network that the online settings give the first
/// interstitial priority (the lowest number). One is cached only once caching is allowed.
/// </summary>
public class ScreenAdsManager : Singleton<ScreenAdsManager>
{
    private AdNetwork _provider;
    private bool _isCaching;
    private bool _isCached;

    public void SetAllowCache(bool allow)
    {
        if (!allow || _isCaching || _isCached)
        {
            return;
        }
        if (_provider == null)
        {
            OnlineSettingsValues.Settings settings = OnlineSettingsValues.instance.onlineSettings.data;
            var ranked = new[]
            {
                ("inmobi", settings.interstitialInmobiPriority),
                ("chartboost", settings.interstitialChartboostPriority),
                ("supersonic", settings.interstitialSupersonictPriority)
            };
            _provider = new AdNetwork(ranked.OrderBy(provider => provider.Item2).First().Item1);
        }
        _isCaching = true;
        _provider.Cache(AdFormat.Interstitial, cached =>
        {
            _isCaching = false;
            _isCached = cached;
        });
    }

    /// <summary>
    /// No code of the game shows an interstitial, so none has been shown.
    /// </summary>
    public string GetLastShownProvider()
    {
        return null;
    }

    public string GetCurrentProvider(out bool isCached, out bool isCaching)
    {
        isCached = _isCached;
        isCaching = _isCaching;
        return _provider != null ? _provider.id : null;
    }
}
