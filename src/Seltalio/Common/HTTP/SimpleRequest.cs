using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Seltalio.Common.HTTP {

	/// <summary>
	/// One HTTP request run as a coroutine through the engine's WWW: the coroutine yields until the
	/// answer is in, so the callback runs on the main thread. A body is sent by POST as JSON, else the
	/// request is a GET. A file: address is read from disk (200, or 404 when the file is missing).
	/// </summary>
	public static class SimpleRequest {
		/// <summary>
		/// Status given when no connection could be made.
		/// </summary>
		public const int NO_CONNECTION = 0;
		/// <summary>
		/// Status given when the server did not answer in time.
		/// </summary>
		public const int TIMED_OUT = 408;

		/// <summary>
		/// A null body sends none; otherwise it goes as JSON. done gets the status and the body; the
		/// answer's header fields are added to responseHeaders when one is given.
		/// </summary>
		public static IEnumerator Send( string method, Uri uri, string jsonBody, Headers headers, Action<int, string> done, Headers responseHeaders = null ) {
			if( uri.IsFile ) {
				done( File.Exists( uri.LocalPath ) ? 200 : 404, File.Exists( uri.LocalPath ) ? File.ReadAllText( uri.LocalPath ) : null );
				yield break;
			}
			var fields = new Dictionary<string, string>();
			if( headers != null ) {
				foreach( var header in headers ) {
					fields[header.Key] = header.Value;
				}
			}
			byte[] body = null;
			if( method != "GET" ) {
				fields["Content-Type"] = "application/json";
				body = Encoding.UTF8.GetBytes( jsonBody ?? "{}" );
			}
			var www = new WWW( uri.AbsoluteUri, body, fields );
			yield return www;
			string status;
			if( !www.responseHeaders.TryGetValue( "STATUS", out status ) ) {
				done( www.error != null && www.error.Contains( "timed out" ) ? TIMED_OUT : NO_CONNECTION, null );
				yield break;
			}
			foreach( var field in www.responseHeaders ) {
				if( responseHeaders != null && field.Key != "STATUS" ) {
					responseHeaders[field.Key] = field.Value;
				}
			}
			// "HTTP/1.1 200 OK": the code is the second word.
			done( int.Parse( status.Split( ' ' )[1] ), www.text );
		}
	}
}
