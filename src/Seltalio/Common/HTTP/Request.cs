using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Seltalio.Common.HTTP {

	/// <summary>
	/// One request of the game's HTTP client, sent through SimpleRequest (the engine's WWW); once
	/// fetched it carries its response (none when no connection was made) and its state, and done
	/// runs. WWW handles redirects, compression, time-outs and connections itself, so those settings
	/// are only kept, and the request is sent once.
	/// </summary>
	public class Request : IRequest {

		/// <summary>
		/// The answer of a request: its status, body and header fields.
		/// </summary>
		public class Response : IResponse {
			public int status { get; private set; }
			public string message { get { return status.ToString(); } }
			public byte[] bytes { get; private set; }
			public Headers headers { get; private set; }

			public ResponseCategory category {
				get { return status >= 100 && status < 600 ? (ResponseCategory)( status / 100 ) : ResponseCategory.Unknown; }
			}

			public Response( int status, byte[] bytes, Headers headers ) {
				this.status = status;
				this.bytes = bytes;
				this.headers = headers;
			}
		}

		private readonly Action<Request> _done;

		public string method { get; private set; }
		public string protocol { get { return "HTTP/1.1"; } }
		public byte[] bytes { get; set; }
		public Uri uri { get; set; }
		public IResponse response { get; set; }
		public uint maxRedirectCount { get; set; }
		public bool acceptGzip { get; set; }
		public Exception exception { get; set; }
		public RequestState state { get; set; }
		public bool ignoreContentMD5 { get; set; }
		public bool ignoreCertificateErrors { get; set; }
		public float timeout { get; set; }
		public float keepAlive { get; set; }
		public float minBackOffTime { get; set; }
		public float maxBackOffTime { get; set; }
		public Headers headers { get; private set; }
		public float simulatedRequestLatency { get; set; }
		public IEnumerable<SimulatedRequestResult> simulatedRequestResults { get; set; }

		public bool isFinished { get { return state >= RequestState.Done; } }
		public bool isSuccessful { get { return response != null && response.category == ResponseCategory.Successful; } }
		public string statusMessage { get { return response != null ? response.status + " " + response.message : state.ToString(); } }

		/// <summary>
		/// A null body sends none (GET); otherwise it goes as JSON.
		/// </summary>
		public Request( string method, Uri uri, string jsonBody, Headers headers, Action<Request> done ) {
			this.method = method;
			this.uri = uri;
			this.headers = headers ?? new Headers();
			bytes = jsonBody != null ? Encoding.UTF8.GetBytes( jsonBody ) : null;
			_done = done;
		}

		/// <summary>
		/// The body of the response as text; null when there is none.
		/// </summary>
		public string text {
			get { return response != null && response.bytes != null ? Encoding.UTF8.GetString( response.bytes ) : null; }
		}

		public void FetchResponse() {
			IEnumerator steps = Fetch();
			while( steps.MoveNext() ) { }
		}

		public void FetchResponseAsync() {
			CoroutineUtil.StartCoroutine( Fetch() );
		}

		private IEnumerator Fetch() {
			state = RequestState.Waiting;
			var received = new Headers();
			return SimpleRequest.Send( method, uri, bytes != null ? Encoding.UTF8.GetString( bytes ) : null, headers, ( status, body ) => {
				response = status == SimpleRequest.NO_CONNECTION ? null : new Response( status, body != null ? Encoding.UTF8.GetBytes( body ) : null, received );
				state = response == null ? RequestState.Error : status == SimpleRequest.TIMED_OUT ? RequestState.TimedOut : RequestState.Done;
				_done.SafeInvoke( this );
			}, received );
		}
	}
}
