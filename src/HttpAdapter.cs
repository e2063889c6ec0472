using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Seltalio.Common;
using Seltalio.Common.HTTP;
using Seltalio.Plugins.DeviceUtility;
using Seltalio.Titan.Service.DTO.Login;
using UnityEngine;

/// <summary>
/// The game's HTTP client for its server, under ServerAdapter. Bodies are the DTOs as JSON with
/// their own (PascalCase) names; an answer of type object is handed over as the raw body string.
/// Each request (a Request) runs through SimpleRequest as a coroutine, so every callback runs on
/// the main thread, a frame or more later. An authed request carries the session that Authenticate
/// got.
///
/// The static data hash: the answer that brings the static data (RegisterStaticDataHash) carries
/// its hash in the header X-Static-Data-Hash; from then on every request sends it back in that
/// header, unless IgnoreStaticDataHash (calls that do not rest on the static data: the purchase
/// check, leaderboards, the store's list). A server whose static data has changed since answers
/// 426 Upgrade Required: the client plays by rules the server no longer has, and a newer app
/// brings the new ones, so the result is UpdateTheApp.
///
/// Results by status: 2xx Success; no connection CouldNotConnect; 408 and 504 TimeOut; 426
/// UpdateTheApp; 404 and 501 (the server does not know the call, so it runs an older version than
/// the app) ServerRunningOldVersion; any other Failure. ErrorCode is the server's own error number
/// when the error body carries one ({"ErrorCode": n}), else the HTTP status.
/// </summary>
public class HttpAdapter
{
    [Flags]
    public enum RequestFlags
    {
        RegisterStaticDataHash = 1,
        IgnoreStaticDataHash = 2
    }

    /// <summary>
    /// A refused sign-in: the HTTP status of the answer, 0 when the server could not be reached.
    /// </summary>
    public class AuthError
    {
        public int status;
    }

    private class ErrorBody
    {
        public int? ErrorCode { get; set; }
    }

    public const string StaticDataHashHeader = "X-Static-Data-Hash";

    private string _staticDataHash;
    private DateTime _serverDate = DateTime.Now;
    private float _serverDateAt = Time.realtimeSinceStartup;

    /// <summary>
    /// The Authorization header of authed requests ("Bearer " and the session); empty until
    /// Authenticate succeeds.
    /// </summary>
    public string Auth { get; private set; } = string.Empty;

    /// <summary>
    /// When set (to try the error paths), every request is answered a frame later with a copy of
    /// it and no body, and nothing is sent.
    /// </summary>
    public DownloadResult TestDownloadResult { get; set; }

    /// <summary>
    /// The server's clock in the device's time zone: the Date of its last answer plus the time since
    /// (the device's clock until the first answer).
    /// </summary>
    public DateTime ServerTime
    {
        get { return _serverDate.AddSeconds(Time.realtimeSinceStartup - _serverDateAt); }
    }

    public void CreateAuthedGet<T>(Uri uri, Action<DownloadResult, T> callback, Dictionary<string, string> query = null, RequestFlags flags = 0)
    {
        Send("GET", WithQuery(uri, query), null, true, flags, callback);
    }

    public void CreateAuthedPost<T>(Uri uri, object body, Action<DownloadResult, T> callback, RequestFlags flags = 0)
    {
        Send("POST", uri, JsonConvert.SerializeObject(body), true, flags, callback);
    }

    public void CreateGet<T>(Uri uri, Action<DownloadResult, T> callback, Dictionary<string, string> query = null, RequestFlags flags = 0)
    {
        Send("GET", WithQuery(uri, query), null, false, flags, callback);
    }

    /// <summary>
    /// Signs this device in (POST api/login) and keeps the session for the authed requests.
    /// </summary>
    public void Authenticate(Action<bool, AuthError> callback)
    {
        string body = JsonConvert.SerializeObject(new LoginRequest { DeviceId = DeviceUtility.GetDeviceIdentifier() });
        Fetch("POST", new Uri(Globals.serverSettings.SERVER_URL + "api/login"), body, false, 0, (status, text) =>
        {
            LoginResponse login = null;
            if (ResultOf(status, text) == DownloadResult.Success)
            {
                login = Read<LoginResponse>(text);
            }
            if (login == null || string.IsNullOrEmpty(login.Token))
            {
                callback.SafeInvoke(false, new AuthError { status = status });
                return;
            }
            Auth = "Bearer " + login.Token;
            callback.SafeInvoke(true, null);
        });
    }

    /// <summary>
    /// Sign-in is by the device alone (no Facebook session is ever joined to it here), so this drops
    /// the session and signs the device in afresh; done runs either way.
    /// </summary>
    public void DetatchFacebook(Action done)
    {
        Auth = string.Empty;
        Authenticate((success, error) => done.SafeInvoke());
    }

    private void Send<T>(string method, Uri uri, string body, bool authed, RequestFlags flags, Action<DownloadResult, T> callback)
    {
        if (TestDownloadResult != null)
        {
            DownloadResult test = new DownloadResult(TestDownloadResult);
            CoroutineUtil.StartCoroutine(NextFrame(() => callback.SafeInvoke(test, default(T))));
            return;
        }
        Fetch(method, uri, body, authed, flags, (status, text) =>
        {
            DownloadResult result = ResultOf(status, text);
            T answer = default(T);
            if (result == DownloadResult.Success)
            {
                answer = typeof(T) == typeof(object) ? (T)(object)text : Read<T>(text);
                if (answer == null)
                {
                    Debug.LogWarning(method + " " + uri + ": the answer is no " + typeof(T).Name);
                    result = DownloadResult.Failure;
                }
            }
            callback.SafeInvoke(result, answer);
        });
    }

    /// <summary>
    /// Sends the request with its headers; done gets the status (0: no connection) and the body. A
    /// request that does not succeed is logged (GameEvents.LogError).
    /// </summary>
    private void Fetch(string method, Uri uri, string body, bool authed, RequestFlags flags, Action<int, string> done)
    {
        Headers headers = new Headers();
        if (authed && Auth.Length > 0)
        {
            headers["Authorization"] = Auth;
        }
        if (_staticDataHash != null && (flags & RequestFlags.IgnoreStaticDataHash) == 0)
        {
            headers[StaticDataHashHeader] = _staticDataHash;
        }
        new Request(method, uri, body, headers, request =>
        {
            int status = request.response != null ? request.response.status : SimpleRequest.NO_CONNECTION;
            Headers received = request.response != null ? request.response.headers : new Headers();
            string value;
            DateTimeOffset date;
            if (received.TryGetValue("Date", out value) && DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date))
            {
                _serverDate = date.LocalDateTime;
                _serverDateAt = Time.realtimeSinceStartup;
            }
            if (request.isSuccessful && (flags & RequestFlags.RegisterStaticDataHash) != 0 && received.TryGetValue(StaticDataHashHeader, out value))
            {
                _staticDataHash = value;
            }
            DownloadResult result = ResultOf(status, request.text);
            if (result != DownloadResult.Success)
            {
                GameEvents.LogError(result, request);
            }
            done(status, request.text);
        }).FetchResponseAsync();
    }

    private static DownloadResult ResultOf(int status, string body)
    {
        if (status / 100 == 2)
        {
            return DownloadResult.Success;
        }
        DownloadResult result = status == SimpleRequest.NO_CONNECTION ? DownloadResult.CouldNotConnect
            : status == SimpleRequest.TIMED_OUT || status == 504 ? DownloadResult.TimeOut
            : status == 426 ? DownloadResult.UpdateTheApp
            : status == 404 || status == 501 ? DownloadResult.ServerRunningOldVersion
            : DownloadResult.Failure;
        ErrorBody error = Read<ErrorBody>(body);
        result.ErrorCode = error != null && error.ErrorCode.HasValue ? error.ErrorCode.Value : status;
        return result;
    }

    /// <summary>
    /// The body as T; null when there is none or it is not JSON of T.
    /// </summary>
    private static T Read<T>(string body)
    {
        try
        {
            return string.IsNullOrEmpty(body) ? default(T) : JsonConvert.DeserializeObject<T>(body);
        }
        catch (JsonException)
        {
            return default(T);
        }
    }

    private static Uri WithQuery(Uri uri, Dictionary<string, string> query)
    {
        if (query == null || query.Count == 0)
        {
            return uri;
        }
        string pairs = string.Join("&", query.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty)));
        return new Uri(uri.AbsoluteUri + (uri.Query.Length > 0 ? "&" : "?") + pairs);
    }

    private static IEnumerator NextFrame(Action action)
    {
        yield return null;
        action();
    }
}
