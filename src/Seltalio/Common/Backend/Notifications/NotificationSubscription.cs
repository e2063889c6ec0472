using System;

using UnityEngine;

namespace Seltalio.Common.Backend.Notifications {

	/// <summary>
	/// The device's push subscription. Add and Remove change the wanted types and SetToken the push
	/// token; Commit sends them to the subscription server. IsSubscribedTo answers from what the
	/// server last confirmed, so after a failed commit it still gives the old state.
	/// </summary>
	public static class NotificationSubscription {
		private static INotificationSubscriptionServer _server;
		private static NotificationTypes _wanted;
		private static NotificationTypes _confirmed;
		private static string _token;
		private static string _confirmedToken;
		private static DateTime _lastSent = DateTime.MinValue;

		/// <summary>
		/// Seconds within which an unchanged subscription is not sent again.
		/// </summary>
		public static int minimumResendInterval;

		public static bool commitInProcess { get; private set; }

		public static void Init( INotificationSubscriptionServer server ) {
			_server = server;
		}

		public static bool IsSubscribedTo( NotificationTypes notificationTypes ) {
			return notificationTypes != NotificationTypes.None && ( _confirmed & notificationTypes ) == notificationTypes;
		}

		public static void AddSubscription( NotificationTypes notificationTypes ) {
			_wanted |= notificationTypes;
		}

		public static void RemoveSubscription( NotificationTypes notificationTypes ) {
			_wanted &= ~notificationTypes;
		}

		public static void SetToken( string token ) {
			_token = token;
		}

		/// <summary>
		/// Throws while a commit is running or before Init. Without a token the device is not known
		/// to the server, so the change is only kept here.
		/// </summary>
		public static void Commit() {
			if( commitInProcess ) {
				throw new InvalidOperationException( "A notification subscription commit is already running." );
			}
			if( _server == null ) {
				throw new InvalidOperationException( "NotificationSubscription.Init has not been called." );
			}
			if( string.IsNullOrEmpty( _token ) ) {
				_confirmed = _wanted;
				return;
			}
			if( _wanted == _confirmed && _token == _confirmedToken && ( DateTime.UtcNow - _lastSent ).TotalSeconds < minimumResendInterval ) {
				return;
			}
			var types = _wanted;
			var token = _token;
			commitInProcess = true;
			_server.SetSubscription( token, types, ( success, error ) => {
				commitInProcess = false;
				if( success ) {
					_confirmed = types;
					_confirmedToken = token;
					_lastSent = DateTime.UtcNow;
				} else {
					Debug.LogWarning( "Notification subscription not saved: " + error );
				}
			} );
		}
	}
}
