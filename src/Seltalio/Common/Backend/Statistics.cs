using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using Seltalio.Common.HTTP;

using UnityEngine;

namespace Seltalio.Common.Backend {

	/// <summary>
	/// Sends named events with string fields to the statistics server of the current server state
	/// (Globals.serverSettings.STATISTICS_URL_DEFAULT). With no address set the event is only logged.
	/// </summary>
	public static class Statistics {

		public static void LogEvent( string eventName, Dictionary<string, string> parameters ) {
			var body = JsonConvert.SerializeObject( new { name = eventName, time = DateTime.UtcNow, parameters = parameters } );
			var url = Globals.serverSettings.STATISTICS_URL_DEFAULT;
			if( string.IsNullOrEmpty( url ) ) {
				Debug.Log( "Statistics (not sent): " + body );
				return;
			}
			CoroutineUtil.StartCoroutine( SimpleRequest.Send( "POST", new Uri( url ), body, null, ( status, response ) => {
				if( status < 200 || status >= 300 ) {
					Debug.LogWarning( "Statistics event " + eventName + " not sent: status " + status );
				}
			} ) );
		}
	}
}
