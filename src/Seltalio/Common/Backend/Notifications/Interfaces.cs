using System;

using UnityEngine;

namespace Seltalio.Common.Backend.Notifications {

	/// <summary>
	/// The kinds of push message a device can subscribe to; a subscription is any combination.
	/// </summary>
	[Flags]
	public enum NotificationTypes {
		None			= 0,
		Announcements	= 1,
		Personal		= 2,
	}

	/// <summary>
	/// Receives whether the server took the subscription, and its error message when it did not.
	/// </summary>
	public delegate void NotificationSubscriptionCompleteHandler( bool success, string error );

	/// <summary>
	/// Stores which notification types the device with this push token receives.
	/// </summary>
	public interface INotificationSubscriptionServer {
		Coroutine SetSubscription( string token, NotificationTypes notificationTypes, NotificationSubscriptionCompleteHandler completeHandler );
	}
}
