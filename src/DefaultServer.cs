/*
 * Loads game settings from a bundled JSON text resource instead of a network request.
 * GetGameSettings deserializes it, initializes the static data manager, caches the converted
 * GameData in Gamedata and reports success to the callback before returning. WatchVideoBundle
 * forwards to WatchVideo.
 */
using System;
using Seltalio.Titan.Service.DTO;
using Newtonsoft.Json;
using UnityEngine;

public partial class DefaultServer : IServerAdapter
{
    public DateTime ServerTime { get { return UtcClock.ToLocalTime(); } }
    
    public DownloadResult TestDownloadResult { get; set; }
    public GameData Gamedata { get; set; }

    /// <summary>
    /// Grants the rewards of the video bundle (VideoBundles or the front screen's) once the video
    /// has been watched.
    /// </summary>
    public void WatchVideoBundle(int bundleId, System.Action<DownloadResult, LocalPlayer> callback = null)
    {
        WatchVideo(bundleId, callback);
    }

    public void GetGameSettings(System.Action<DownloadResult, GameData> callback = null)
    {
        string json = Resources.Load<TextAsset>(StaticDataManager.textAssetPath).text;
        // TypeNameHandling.Objects honours type names written into the JSON, so polymorphic
        // objects deserialize as their concrete types.
        var statiSettngs = TitanJsonSerializer.DeserializeObject<StaticGameData>(json, TypeNameHandling.Objects);
        StaticDataManager.instance.Init(statiSettngs);
        Gamedata = GameData.Convert(statiSettngs);
        callback.SafeInvoke(DownloadResult.Success, Gamedata);
    }
}
