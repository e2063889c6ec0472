using System;

using Newtonsoft.Json;

using Seltalio.Common;
using Seltalio.Common.HTTP;

namespace Valteren.Common {

	/// <summary>
	/// Settings of type T fetched as JSON from one address (http: or file:). data holds the type's
	/// defaults (or the JSON given at construction) until a download succeeds, and keeps the last
	/// good values when one fails. A missing settings file leaves the defaults and counts as success.
	/// </summary>
	public class OnlineSettingsSpellbinders<T> where T : class, new() {
		/// <summary>
		/// How long a downloaded copy is used before DownloadIfExpired fetches again.
		/// </summary>
		public static readonly TimeSpan maxAge = TimeSpan.FromHours( 1 );

		private readonly Uri _url;
		private DateTime _expires = DateTime.MinValue;

		public T data { get; private set; }

		public OnlineSettingsSpellbinders( Uri url, string defaultJson ) {
			_url = url;
			data = string.IsNullOrEmpty( defaultJson ) ? new T() : JsonConvert.DeserializeObject<T>( defaultJson );
		}

		public void DownloadIfExpired( Action<DownloadResult> downloadComplete ) {
			if( DateTime.UtcNow < _expires ) {
				downloadComplete.SafeInvoke( DownloadResult.Success );
				return;
			}
			CoroutineUtil.StartCoroutine( SimpleRequest.Send( "GET", _url, null, null, ( status, body ) => {
				downloadComplete.SafeInvoke( Apply( status, body ) );
			} ) );
		}

		private DownloadResult Apply( int status, string body ) {
			if( status == 404 && _url.IsFile ) {
				return DownloadResult.Success;
			}
			if( status == SimpleRequest.NO_CONNECTION ) {
				return DownloadResult.CouldNotConnect;
			}
			if( status == SimpleRequest.TIMED_OUT ) {
				return DownloadResult.TimeOut;
			}
			if( status < 200 || status >= 300 ) {
				return new DownloadResult( DownloadResult.Failure ) { ErrorCode = status };
			}
			try {
				data = JsonConvert.DeserializeObject<T>( body ) ?? new T();
			} catch( JsonException e ) {
				UnityEngine.Debug.LogError( "Online settings from " + _url + " cannot be read: " + e.Message );
				return DownloadResult.Failure;
			}
			_expires = DateTime.UtcNow + maxAge;
			return DownloadResult.Success;
		}
	}
}
