/*
 * Push and local notification contracts. INotification exposes an alert, a badge, a sound and a
 * string-keyed indexer for other payload values. INotifications is an indexable, enumerable set of
 * received notifications with a notificationReceived event, current and previous registration ids,
 * and error details. It also offers register and unregister calls that run as coroutines and take
 * optional completion callbacks, along with local notification scheduling and clearing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;

using UnityEngine;

namespace Seltalio.Common.Plugins.Notifications {

	public interface INotification {
		string alert { get; }
		int badge { get; }
		string sound { get; }

		object this[string key] { get; }
	}

	public delegate void RegisterForRemoteNotificationsCompletedHandler(string registrationId);
	public delegate void UnregisterForRemoteNotificationsCompletedHandler(bool success);

	public interface INotifications : IEnumerable, IEnumerable<INotification> {
		event Action notificationReceived;

		int count { get; }
		INotification this[int index] { get; }

		string registrationId { get; }
		string oldRegistrationId { get; }

		string errorMessage { get; }
		bool isErrorUserRecoverable { get; }

		Coroutine RegisterForRemoteNotifications(
			[CanBeNull] RegisterForRemoteNotificationsCompletedHandler onComplete = null );
		Coroutine UnregisterForRemoteNotifications(
			[CanBeNull] UnregisterForRemoteNotificationsCompletedHandler onComplete = null );

		void HandleUserRecoverableError();

		void ClearNotifications();
		void ScheduleLocalNotification(DateTime date, string title, string message, int notificationID, string soundName);
		void ClearAllLocalNotifications();

		void EnableLocalNotificationLogs();
	}
}
