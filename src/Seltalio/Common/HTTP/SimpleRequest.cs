using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Seltalio.Common.HTTP {

	/// <summary>
	/// One HTTP request run as a coroutine: it is sent off the main thread and the coroutine yields
	/// each frame until the answer is in, so the callback runs on the main thread. A file: address is
	/// read from disk (200, or 404 when the file is missing).
	/// </summary>
	public static class SimpleRequest {
		/// <summary>
		/// Status given when no connection could be made.
		/// </summary>
		public const int NO_CONNECTION = 0;
		/// <summary>
		/// Status given when the server did not answer within the timeout.
		/// </summary>
		public const int TIMED_OUT = 408;

		private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds( 10 ) };

		/// <summary>
		/// A null body sends none; otherwise it goes as JSON. done gets the status and the body; the
		/// answer's header fields are added to responseHeaders when one is given.
		/// </summary>
		public static IEnumerator Send( string method, Uri uri, string jsonBody, Headers headers, Action<int, string> done, Headers responseHeaders = null ) {
			var received = responseHeaders ?? new Headers();
			var task = uri.IsFile ? Task.FromResult( ReadFile( uri ) ) : Fetch( method, uri, jsonBody, headers, received );
			while( !task.IsCompleted ) {
				yield return null;
			}
			done( task.Result.Item1, task.Result.Item2 );
		}

		private static Tuple<int, string> ReadFile( Uri uri ) {
			return File.Exists( uri.LocalPath ) ? Tuple.Create( 200, File.ReadAllText( uri.LocalPath ) ) : Tuple.Create( 404, (string) null );
		}

		private static async Task<Tuple<int, string>> Fetch( string method, Uri uri, string jsonBody, Headers headers, Headers received ) {
			try {
				using( var request = new HttpRequestMessage( new HttpMethod( method ), uri ) ) {
					if( jsonBody != null ) {
						request.Content = new StringContent( jsonBody, Encoding.UTF8, "application/json" );
					}
					if( headers != null ) {
						foreach( var header in headers ) {
							request.Headers.TryAddWithoutValidation( header.Key, header.Value );
						}
					}
					using( var response = await _client.SendAsync( request ).ConfigureAwait( false ) ) {
						foreach( var header in response.Headers.Concat( response.Content.Headers ) ) {
							received[header.Key] = string.Join( ",", header.Value );
						}
						return Tuple.Create( (int) response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait( false ) );
					}
				}
			} catch( TaskCanceledException ) {
				return Tuple.Create( TIMED_OUT, (string) null );
			} catch( HttpRequestException ) {
				return Tuple.Create( NO_CONNECTION, (string) null );
			}
		}
	}
}
