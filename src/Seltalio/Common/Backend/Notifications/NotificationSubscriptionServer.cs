using System;

using Newtonsoft.Json;

using Seltalio.Common.HTTP;

using UnityEngine;

namespace Seltalio.Common.Backend.Notifications {

	/// <summary>
	/// The mass-push service: SetSubscription posts the token and the wanted types as JSON to its
	/// address, authorised with the player's session.
	/// </summary>
	public class NotificationSubscriptionServer : INotificationSubscriptionServer {
		private readonly Uri _url;
		private readonly string _auth;

		/// <summary>
		/// auth is the value of the Authorization header; empty sends none.
		/// </summary>
		public NotificationSubscriptionServer( Uri url, string auth ) {
			_url = url;
			_auth = auth;
		}

		public Coroutine SetSubscription( string token, NotificationTypes notificationTypes, NotificationSubscriptionCompleteHandler completeHandler ) {
			var body = JsonConvert.SerializeObject( new {
				token = token,
				announcements = ( notificationTypes & NotificationTypes.Announcements ) != 0,
				personal = ( notificationTypes & NotificationTypes.Personal ) != 0
			} );
			var headers = new Headers();
			if( !string.IsNullOrEmpty( _auth ) ) {
				headers["Authorization"] = _auth;
			}
			return CoroutineUtil.StartCoroutine( SimpleRequest.Send( "POST", _url, body, headers, ( status, response ) => {
				var success = status >= 200 && status < 300;
				if( completeHandler != null ) {
					completeHandler( success, success ? string.Empty : "HTTP status " + status );
				}
			} ) );
		}
	}
}
