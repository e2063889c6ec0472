/*
 * Holds the game's remotely configurable settings in one singleton component that persists across
 * scene loads. The nested Settings class maps each JSON key, named by a constant further down, to
 * a read-only field whose initializer supplies a built-in default. The instance property finds or
 * creates the single component. Init then builds the settings URL from Globals for the current
 * server state and hands it to an OnlineSettingsSpellbinders<Settings>, which is asked to download
 * only if its data has expired. Callers must call Init before reading onlineSettings, which is
 * null until then.
 */
using Valteren.Common;
using UnityEngine;
using System;

public class OnlineSettingsValues : MonoBehaviour
{
    /// <summary>
    /// Target type for the downloaded JSON. Every field is readonly and tagged with its JSON key,
    /// so code outside construction cannot assign them and readers always see the values set when
    /// the object was built.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// This field and the four ab fields below have no initializer, so each stays 0 unless the
        /// downloaded data sets it. That matches the zero GAME_OVER_DOUBLE_UP_DEFAULT and
        /// AB_*_DEFAULT constants further down.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName="game_over_double_up")]
        public readonly int gameOverDoubleUp;

        /// <summary>
        /// This literal key is the same text as the public AB_SKIP_TUTORIAL constant, and the same
        /// holds for the other ab keys. Renaming a key therefore means changing both places.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName="ab_skip_tutorial")]
        public readonly int abSkipTutorial;

        [Newtonsoft.Json.JsonProperty(PropertyName="ab_purchase_removes_ads")]
        public readonly int abPurchaseRemovesAds;

        [Newtonsoft.Json.JsonProperty(PropertyName="ab_display_shopicon")]
        public readonly int abDisplayShopIcons;

        [Newtonsoft.Json.JsonProperty(PropertyName="ab_break_losing_streak")]
        public readonly int abBreakLosingStreak;

        /// <summary>
        /// The key and default are constants of the outer class, which this nested class may read
        /// even though they are private. Attribute arguments must be compile-time constants, so a
        /// key cannot come from a property. The int default converts implicitly to uint only
        /// because it is a non-negative constant; a negative default here would not compile.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_DELAY_SECONDS_ONLINESETTINGSKEY)]
        public readonly uint intestitialDelaySeconds = INTERSTITIAL_DEFAULT_DELAY_SECONDS;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_NUMBER_OF_FAILS_FOR_EACH_PROVIDR)]
        public readonly uint interstitialNumberOfFails = INTERSTITIAL_DEFAULT_NUMBER_OF_FAILS_FOR_EACH_PROVIDER;
            
        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_LIMIT_PER_HOUR)]
        public readonly uint interstitialLimitPerHour = INTERSTITIAL_DEFAULT_LIMIT_PER_HOUR;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_LIMIT_PER_DAY)]
        public readonly uint interstitialLimitPerDay = INTERSTITIAL_DEFAULT_LIMIT_PER_DAY;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_PROVIDERS_LIST_VERSION)]
        public readonly int interstitialProvidersListVersion = INTERSTITIAL_DEFAULT_PROVIDERS_LIST_VERSION;

        /// <summary>
        /// Its default is 20 * 60 * 60 = 72000, computed at compile time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_PROVIDER_LOCK_ON_TIME_LIMIT)]
        public readonly uint interstitialProviderLockTimeLimit = INTERSTITIAL_DEFAULT_PROVIDER_LOCK_ON_TIME_LIMIT;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_CHARTBOOST_PRIORITY)]
        public readonly int interstitialChartboostPriority = INTERSTITIAL_DEFAULT_CHARTBOOST_PRIORITY;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_CHARTBOOST_WEIGHT)]
        public readonly int interstitialChartboostWeight = INTERSTITIAL_DEFAULT_CHARTBOOST_WEIGHT;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_INMOBI_PRIORITY)]
        public readonly int interstitialInmobiPriority = INTERSTITIAL_DEFAULT_INMOBI_PRIORITY;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_INMOBI_WEIGHT)]
        public readonly int interstitialInmobiWeight = INTERSTITIAL_DEFAULT_INMOBI_WEIGHT;

        /// <summary>
        /// The default is one comma-separated string of four provider names. Splitting and ordering
        /// it is up to the code that reads this field.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName=VIDEO_PROVIDER_LIST)]
        public readonly string videoProvidersList = VIDEO_DEFAULT_PROVIDER_LIST;

        /// <summary>
        /// These video defaults are strings holding two numbers joined by a semicolon, such as
        /// "4;100". The interstitial settings instead keep their priority and weight in separate
        /// int fields. Whatever reads these strings has to split and parse them.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName=VIDEO_INMOBI_PRIORITY)]
        public readonly string videoInmobiPriority = VIDEO_DEFAULT_INMOBI_PRIORITY;

        [Newtonsoft.Json.JsonProperty(PropertyName=VIDEO_VUNGLE_PRIORITY)]
        public readonly string videoVunglePriority = VIDEO_DEFAULT_VUNGLE_PRIORITY;

        [Newtonsoft.Json.JsonProperty(PropertyName=VIDEO_FLURRY_PRIORITY)]
        public readonly string videoFlurryPriority = VIDEO_DEFAULT_FLURRY_PRIORITY;

        [Newtonsoft.Json.JsonProperty(PropertyName=VIDEO_TAPJOY_PRIORITY)]
        public readonly string videoTapjoyPriority = VIDEO_DEFAULT_TAPJOY_PRIORITY;

        [Newtonsoft.Json.JsonProperty( PropertyName=VIDEO_ADCOLONY_PRIORITY )]
        public readonly string videoAdcolonyPriority = VIDEO_DEFAULT_ADCOLONY_PRIORITY;    
        
        [Newtonsoft.Json.JsonProperty(PropertyName=SERVER_URL)]
        public readonly string serverURL = SERVER_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=PRIVACY_URL)]
        public readonly string privacyURL = PRIVACY_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty( PropertyName=SUPPORT_URL )]
        public readonly string supportURL = SUPPORT_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=TIME_OUT_DELAY)]
        public readonly int timeOutDelay = TIME_OUT_DELAY_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=UPDATE_APP_URL_IOS)]
        public readonly string updateAppUrlIos = UPDATE_APP_URL_IOS_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=RATE_APP_URL_IOS)]
        public readonly string rateAppUrlIos = RATE_APP_URL_IOS_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=UPDATE_APP_URL_ANDROID)]
        public readonly string updateAppUrlAndroid = UPDATE_APP_URL_ANDROID_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=RATE_APP_URL_ANDROID)]
        public readonly string rateAppUrlAndroid = RATE_APP_URL_ANDROID_DEFAULT;

        /// <summary>
        /// Unlike the other fields, this default is the literal 300 rather than
        /// IAP_MANAGER_TIME_UNTIL_NEXT_REFRESH_DEFAULT, which also equals 300. Changing only that
        /// constant leaves this default at 300.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName=IAP_MANAGER_TIME_UNTIL_NEXT_REFRESH)]
        public readonly int iapManagerTimeUntilNextRefresh = 300;

        [Newtonsoft.Json.JsonProperty(PropertyName=TIME_OUT_ASSET_BUNDLE_MANAGER)]
        public readonly int timeOutAssetBundleManager = TIME_OUT_ASSET_BUNDLE_MANAGER_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=CDN_BASE_URL)]
        public readonly string cdnBaseUrl = CDN_BASE_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=CDN_CINEMATIC_URL)]
        public readonly string cdnCinematicUrl = CDN_CINEMATIC_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=SPELLBINDERS_FACEBOOK_PAGE)]
        public readonly string spellbindersFacebookPage = SPELLBINDERS_FACEBOOK_PAGE_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=NUMBER_OF_MATCHES_TO_DISPLAY_FB_LOGIN)]
        public readonly int numberOfMatchesToDisplayFBLogin = NUMBER_OF_MATCHES_TO_DISPLAY_FB_LOGIN_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=NUMBER_OF_MATCHES_TO_DISPLAY_FB_LIKE)]
        public readonly int numberOfMatchesToDisplayFBLike = NUMBER_OF_MATCHES_TO_DISPLAY_FB_LIKE_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=NUMBER_OF_MATCHES_TO_DISPLAY_RATE_APP)]
        public readonly int numberOfMatchesToDisplayRateApp = NUMBER_OF_MATCHES_TO_DISPLAY_RATE_APP_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=STATISTICS_MAXIMUM_SEND_TIME)]
        public readonly int statisticsMaximumSendTime = STATISTICS_MAXIMUM_SEND_TIME_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=STATISTICS_REQUEST_TIME_WINDOW)]
        public readonly int statisticsRequestTimeWindow = STATISTICS_REQUEST_TIME_WINDOW_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=LOW_PING_THRESHOLD)]
        public readonly int lowPingThreshold = LOW_PING_THRESHOLD_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=MAX_ALLOWED_LOW_PING_TIME)]
        public readonly int maxAllowedLowPingTime = MAX_ALLOWED_LOW_PING_TIME_DEFAULT;

        /// <summary>
        /// PING_CHECK_URL_DEFAULT is a property, not a constant, so this initializer reads
        /// Globals.serverSettings each time a Settings object is constructed. Globals must be ready
        /// by then, and the default follows whatever server settings are current at that moment.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName=PING_CHECK_URL)]
        public readonly string pingCheckUrl = PING_CHECK_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=MASS_PUSH_NOTIFICATIONS_URL)]
        public readonly string massPushNotificationsUrl = MASS_PUSH_NOTIFICATIONS_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=ITEMMANAGER_URL)]
        public readonly string itemManagerUrl = ITEMMANAGER_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=STATISTICS_URL)]
        public readonly string statisticsUrl = STATISTICS_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=PURCHASE_VALIDATION_URL)]
        public readonly string purchaseValidationUrl = PURCHASE_VALIDATION_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=SELTALIO_AUTH_URL)]
        public readonly string seltalioAuthUrl = SELTALIO_AUTH_URL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=WIN_STREAK_TO_DISPLAY_RATE_APP)]
        public readonly int winStreakToDisplayRateApp = WIN_STREAK_TO_DISPLAY_RATE_APP_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=NUMBER_OF_MATCHES_TO_DISPLAY_TITAN_UNLOCK)]
        public readonly int numberOfMatchesToDisplayTitanUnlock = NUMBER_OF_MATCHES_TO_DISPLAY_TITAN_UNLOCK_DEFAULT;

        /// <summary>
        /// The float defaults are written as whole numbers in their constants (for example, 5
        /// becomes 5.0f here); the online interval uses 0.5f.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = OFFLINE_PING_INTERVAL)]
        public readonly float offlinePingInterval = OFFLINE_PING_INTERVAL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName = ONLINE_PING_INTERVAL)]
        public readonly float onlinePingInterval = ONLINE_PING_INTERVAL_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName = TIME_TOLERANCE_OFFLINE)]
        public readonly float timeToleranceOffline = TIME_TOLERANCE_OFFLINE_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName = TIME_TOLERANCE_ONLINE)]
        public readonly float timeToleranceOnline = TIME_TOLERANCE_ONLINE_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=VIDEO_SUPERSONIC_CACHING_TIMELIMIT)]
        public readonly int supersonicVideoCacheTimeLimit = VIDEO_SUPERSONIC_CACHING_TIMELIMIT_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_SUPERSONIC_PRIORITY)]
        public readonly int interstitialSupersonictPriority = INTERSTITIAL_SUPERSONIC_PRIORITY_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=INTERSTITIAL_SUPERSONIC_WEIGHT)]
        public readonly int interstitialSupersonicWeight = INTERSTITIAL_SUPERSONIC_WEIGHT_DEFAULT;

        [Newtonsoft.Json.JsonProperty(PropertyName=VIDEO_SUPERSONIC_PRIORITY)]
        public readonly string videoSupersonicPriority = VIDEO_SUPERSONIC_PRIORITY_DEFAULT;
    }

    /// <summary>
    /// The downloaded settings wrapper. It is null until Init runs and is replaced by a new object
    /// on each call to Init, so references taken earlier keep pointing at the old one.
    /// </summary>
    public OnlineSettingsSpellbinders<Settings> onlineSettings;

    /// <summary>
    /// Static, so it outlives any single component. Once set, it keeps the instance getter from
    /// finding or creating an object while the application is quitting.
    /// </summary>
    private static bool _isApplicationOnQuit = false;
    private static OnlineSettingsValues _instance;   
 
    /// <summary>
    /// Lazily resolves the single component. An existing one in the loaded scenes is preferred;
    /// otherwise a new GameObject named OnlineSettingsValues is made to carry it. Either way the
    /// object is marked to persist across scene loads. Resolution happens only while the cached
    /// reference compares null and quit has not started; during quit the getter returns the cached
    /// reference as it is, which may be null or a destroyed object.
    /// </summary>
    public static OnlineSettingsValues instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null. So if the object is
            // destroyed before quit, the next access finds another instance or builds a
            // replacement.
            if (_instance == null && !_isApplicationOnQuit)
            {
                // If several instances exist, FindObjectOfType returns one of them and the others
                // are left as they are.
                _instance = FindObjectOfType(typeof(OnlineSettingsValues)) as OnlineSettingsValues;
                if (_instance == null)
                {
                    // new GameObject() is created at the scene root, where DontDestroyOnLoad takes
                    // effect.
                    GameObject go = new GameObject();
                    go.AddComponent<OnlineSettingsValues>();
                    go.name = "OnlineSettingsValues";
                    _instance = go.GetComponent<OnlineSettingsValues>();
                }
                // This block runs only when the reference is first resolved, so both a found
                // object and a newly created one are marked persistent exactly at that point.
                if (_instance != null)
                {
                    // Do not destroy on load because the settings instance is to be used no matter
                    // what level is loaded.
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance; 
        }
    }    

    /// <summary>
    /// Unity calls this when the application quits. Setting the flag here stops the instance getter
    /// from creating a fresh GameObject during shutdown.
    /// </summary>
    void OnApplicationQuit()
    {
        _isApplicationOnQuit = true;
    }

    /// <summary>
    /// Each setting has a key and default pair: the key is the JSON property name used by the
    /// Settings attributes, and the default is the Settings field initializer. Keys must stay const
    /// because attribute arguments have to be compile-time constants.
    /// </summary>
    private const string INTERSTITIAL_DELAY_SECONDS_ONLINESETTINGSKEY = "interstitials_delay_seconds";
    private const int INTERSTITIAL_DEFAULT_DELAY_SECONDS = 10;

    private const string INTERSTITIAL_NUMBER_OF_FAILS_FOR_EACH_PROVIDR = "number_of_fails_for_interstitial";
    private const int INTERSTITIAL_DEFAULT_NUMBER_OF_FAILS_FOR_EACH_PROVIDER = 1;

    private const string INTERSTITIAL_LIMIT_PER_HOUR = "interstitials_limit_per_hour";
    private const int INTERSTITIAL_DEFAULT_LIMIT_PER_HOUR = 5;

    private const string INTERSTITIAL_LIMIT_PER_DAY = "interstitials_limit_per_day";
    private const int INTERSTITIAL_DEFAULT_LIMIT_PER_DAY = 20;

    private const string INTERSTITIAL_PROVIDERS_LIST_VERSION = "interstitial_providers_list_version";
    private const int INTERSTITIAL_DEFAULT_PROVIDERS_LIST_VERSION = 1;

    private const string INTERSTITIAL_PROVIDER_LOCK_ON_TIME_LIMIT = "interstitial_provider_lock_on_time_limit";
    private const int INTERSTITIAL_DEFAULT_PROVIDER_LOCK_ON_TIME_LIMIT = 20 * 60 * 60;

    private const string INTERSTITIAL_CHARTBOOST_PRIORITY = "interstitial_chartboost_priority";
    private const int INTERSTITIAL_DEFAULT_CHARTBOOST_PRIORITY = 2;

    private const string INTERSTITIAL_CHARTBOOST_WEIGHT = "interstitial_chartboost_weight";
    private const int INTERSTITIAL_DEFAULT_CHARTBOOST_WEIGHT = 100;

    private const string INTERSTITIAL_INMOBI_PRIORITY = "interstitial_inmobi_priority";
    private const int INTERSTITIAL_DEFAULT_INMOBI_PRIORITY = 1;

    private const string INTERSTITIAL_INMOBI_WEIGHT = "interstitial_inmobi_weight";
    private const int INTERSTITIAL_DEFAULT_INMOBI_WEIGHT = 100;

    private const string VIDEO_PROVIDER_LIST = "videoads_providerlist";
    private const string VIDEO_DEFAULT_PROVIDER_LIST = "adcolony,vungleclips,flurryvideoads,tapjoyvideoads";

    private const string VIDEO_INMOBI_PRIORITY = "inmobi_video_priority";
    private const string VIDEO_DEFAULT_INMOBI_PRIORITY = "4;100";

    private const string VIDEO_VUNGLE_PRIORITY = "vungle_video_priority";
    private const string VIDEO_DEFAULT_VUNGLE_PRIORITY = "3;100";

    private const string VIDEO_FLURRY_PRIORITY = "flurry_video_priority";
    private const string VIDEO_DEFAULT_FLURRY_PRIORITY = "2;100";

    private const string VIDEO_TAPJOY_PRIORITY = "tapjoy_video_priority";
    private const string VIDEO_DEFAULT_TAPJOY_PRIORITY = "1;30";

    private const string VIDEO_ADCOLONY_PRIORITY = "adcolony_video_priority";
    private const string VIDEO_DEFAULT_ADCOLONY_PRIORITY = "1;70";
    
    private const string SERVER_URL = "server_url";   
    private const string SERVER_URL_DEFAULT = "https://titan.game-services.example/";

    private const string PRIVACY_URL = "privacy_url";   
    private const string PRIVACY_URL_DEFAULT = "http://www.game-studio.example/privacy";

    private const string SUPPORT_URL = "support_url";   
    private const string SUPPORT_URL_DEFAULT = "http://www.game-studio.example/support/spellbinders";

    private const string TIME_OUT_DELAY = "time_out_delay";   
    private const int TIME_OUT_DELAY_DEFAULT = 10;

    private const string UPDATE_APP_URL_IOS = "update_app_url_ios";      
    private const string UPDATE_APP_URL_IOS_DEFAULT = "https://itunes.apple.com/us/app/spellbinders/idYOUR_APP_STORE_ID";

    private const string RATE_APP_URL_IOS = "rate_app_url_ios";      
    private const string RATE_APP_URL_IOS_DEFAULT = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID";

    private const string UPDATE_APP_URL_ANDROID = "update_app_url_android";      
    private const string UPDATE_APP_URL_ANDROID_DEFAULT = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";

    private const string RATE_APP_URL_ANDROID = "rate_app_url_android";      
    private const string RATE_APP_URL_ANDROID_DEFAULT = "market://details?id=YOUR_PACKAGE_NAME";

    private const string IAP_MANAGER_TIME_UNTIL_NEXT_REFRESH = "iap_manager_time_until_next_refresh";
    private const int IAP_MANAGER_TIME_UNTIL_NEXT_REFRESH_DEFAULT = 300;

    private const string TIME_OUT_ASSET_BUNDLE_MANAGER = "time_out_asset_bundle_manager";
    private const int TIME_OUT_ASSET_BUNDLE_MANAGER_DEFAULT = 60;

    private const string CDN_BASE_URL = "cdn_base_url";      
    private const string CDN_BASE_URL_DEFAULT = "http://cdn.game-services.example/assetbundles";

    private const string CDN_CINEMATIC_URL = "cdn_cinematic_url";      
    private const string CDN_CINEMATIC_URL_DEFAULT = "http://cdn.game-services.example/cinematic/spellbinders_intro_animatic_compressed_v2.mp4";

    private const string GAME_OVER_DOUBLE_UP = "game_over_double_up";      
    private const int GAME_OVER_DOUBLE_UP_DEFAULT = 0;

    private const string SPELLBINDERS_FACEBOOK_PAGE = "spellbinders_facebook_page";      
    private const string SPELLBINDERS_FACEBOOK_PAGE_DEFAULT = "https://www.facebook.com/ExampleGamePage/";

    private const string NUMBER_OF_MATCHES_TO_DISPLAY_FB_LOGIN = "number_of_matches_to_display_fb_login";      
    private const int NUMBER_OF_MATCHES_TO_DISPLAY_FB_LOGIN_DEFAULT = 15;

    private const string NUMBER_OF_MATCHES_TO_DISPLAY_FB_LIKE = "number_of_matches_to_display_fb_like";      
    private const int NUMBER_OF_MATCHES_TO_DISPLAY_FB_LIKE_DEFAULT = 20;

    private const string NUMBER_OF_MATCHES_TO_DISPLAY_RATE_APP = "number_of_matches_to_display_rate_app";      
    private const int NUMBER_OF_MATCHES_TO_DISPLAY_RATE_APP_DEFAULT = 25;

    private const string STATISTICS_MAXIMUM_SEND_TIME = "statistics_maximum_send_time";      
    private const int STATISTICS_MAXIMUM_SEND_TIME_DEFAULT = 3;

    private const string STATISTICS_REQUEST_TIME_WINDOW = "statistics_request_time_window";      
    private const int STATISTICS_REQUEST_TIME_WINDOW_DEFAULT = 2;

    private const string LOW_PING_THRESHOLD = "low_ping_threshold";   
    private const int LOW_PING_THRESHOLD_DEFAULT = 350;

    private const string MAX_ALLOWED_LOW_PING_TIME = "max_allowed_low_ping_time";   
    private const int MAX_ALLOWED_LOW_PING_TIME_DEFAULT = 10;

    private const string PING_CHECK_URL = "ping_check_url";      
    /// <summary>
    /// A static property rather than a const, so its value comes from Globals.serverSettings at
    /// read time instead of being fixed in the build. Because it is not a constant, it can serve as
    /// a field initializer but not as an attribute argument.
    /// </summary>
    private static string PING_CHECK_URL_DEFAULT { get { return Globals.serverSettings.PING_CHECK_URL; } }

    private const string MASS_PUSH_NOTIFICATIONS_URL = "mass_push_notifications_url";      
    private const string MASS_PUSH_NOTIFICATIONS_URL_DEFAULT = "https://masspush.game-services.example/";

    private const string ITEMMANAGER_URL = "itemmanager_url";      
    private const string ITEMMANAGER_URL_DEFAULT = "http://itemmanager.game-services.example/api/v2/storeitems";

    private const string STATISTICS_URL = "statistics_url";      
    private const string STATISTICS_URL_DEFAULT = "http://stats.game-services.example/";

    private const string PURCHASE_VALIDATION_URL = "purchase_validation_url";      
    private const string PURCHASE_VALIDATION_URL_DEFAULT = "http://purchasevalidation.game-services.example";

    private const string SELTALIO_AUTH_URL = "seltalio_auth_url";      
    private const string SELTALIO_AUTH_URL_DEFAULT = "https://auth.game-services.example/";

    private const string WIN_STREAK_TO_DISPLAY_RATE_APP = "win_streak_to_display_rate_app";      
    private const int WIN_STREAK_TO_DISPLAY_RATE_APP_DEFAULT = 3;

    private const string NUMBER_OF_MATCHES_TO_DISPLAY_TITAN_UNLOCK = "number_of_matches_to_display_titan_unlock";      
    private const int NUMBER_OF_MATCHES_TO_DISPLAY_TITAN_UNLOCK_DEFAULT = 25;

    private const string OFFLINE_PING_INTERVAL = "offline_ping_interval";
    private const float OFFLINE_PING_INTERVAL_DEFAULT = 5;

    private const string ONLINE_PING_INTERVAL = "online_ping_interval";
    private const float ONLINE_PING_INTERVAL_DEFAULT = 0.5f;

    private const string TIME_TOLERANCE_OFFLINE = "time_tolerance_offline";
    private const float TIME_TOLERANCE_OFFLINE_DEFAULT = 10;

    private const string TIME_TOLERANCE_ONLINE = "time_tolerance_online";
    private const float TIME_TOLERANCE_ONLINE_DEFAULT = 1;

    private const string VIDEO_SUPERSONIC_CACHING_TIMELIMIT = "video_supersonic_caching_timelimit";
    private const int VIDEO_SUPERSONIC_CACHING_TIMELIMIT_DEFAULT = 10;

    private const string INTERSTITIAL_SUPERSONIC_PRIORITY = "interstitial_supersonic_priority";
    private const int INTERSTITIAL_SUPERSONIC_PRIORITY_DEFAULT = 3;
    
    private const string INTERSTITIAL_SUPERSONIC_WEIGHT = "interstitial_supersonic_weight";
    private const int INTERSTITIAL_SUPERSONIC_WEIGHT_DEFAULT = 100;

    private const string VIDEO_SUPERSONIC_PRIORITY = "supersonic_video_priority";
    private const string VIDEO_SUPERSONIC_PRIORITY_DEFAULT = "5;100";

    /// <summary>
    /// The four ab keys are public so code outside this class can use the same strings. Their
    /// private defaults are all 0.
    /// </summary>
    public const string AB_SKIP_TUTORIAL = "ab_skip_tutorial";
    private const int AB_SKIP_TUTORIAL_DEFAULT = 0;

    public const string AB_PURCHASE_REMOVES_ADS = "ab_purchase_removes_ads";
    private const int AB_PURCHASE_REMOVES_ADS_DEFAULT = 0;

    public const string AB_DISPLAY_SHOPICON = "ab_display_shopicon";
    private const int AB_DISPLAY_SHOPICON_DEFAULT = 0;
    
    public const string AB_BREAK_LOSING_STREAK = "ab_break_losing_streak";
    private const int AB_BREAK_LOSING_STREAK_DEFAULT = 0;   

    /// <summary>
    /// Starts loading the settings. It reads the settings URL for the current Globals.serverState,
    /// creates a fresh OnlineSettingsSpellbinders around it, and asks it to download only if its
    /// data has expired, passing downloadComplete through as the completion callback. The method
    /// does not wait for the download, so onlineSettings exists on return, but the state of its
    /// data depends on that callback.
    /// </summary>
    public void Init(Action<DownloadResult> downloadComplete) 
    {
        // The Uri constructor throws if the configured string is null or cannot be parsed as a
        // URI. In that case onlineSettings is not replaced and no download starts.
        var onlineSettingsUrl = new Uri(Globals.settings[Globals.serverState].ONLINE_SETTINGS_URL);

        // A new wrapper is built on each call, so nothing held by an earlier wrapper is carried
        // over.
        onlineSettings = new OnlineSettingsSpellbinders<Settings>(onlineSettingsUrl, String.Empty);
        onlineSettings.DownloadIfExpired(downloadComplete);
    }
}
