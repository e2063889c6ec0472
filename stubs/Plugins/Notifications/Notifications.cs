// Stand-in for Seltalio.Common.Plugins.Notifications.Notifications (the push notification plugin):
// it accepts registration and hands out one registration id for this device, accepts local
// notifications without ever showing one, and delivers nothing. It implements the game's own
// INotifications (src/Seltalio/Common/Plugins/Notifications/Interfaces.cs), so it cannot live in
// the Stubs assembly, which the game references; src/Game.csproj compiles this folder into the game.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Seltalio.Common.Plugins.Notifications {
    public class Notifications : INotifications {
        /// <summary>The device's registration id once registered.</summary>
        const string DeviceRegistrationId = "headless-device-push-id";

        /// <summary>Null until Init.</summary>
        public static INotifications instance { get; private set; }

        /// <summary>Makes the plugin once; logs each scheduled local notification when logs is true.</summary>
        public static void Init(bool logs) {
            if (instance != null) return;
            var notifications = new Notifications();
            if (logs) notifications.EnableLocalNotificationLogs();
            instance = notifications;
        }

        readonly List<INotification> _received = new List<INotification>();
        bool _logs;

#pragma warning disable CS0067 // never raised: nothing is delivered on this device
        public event Action notificationReceived;
#pragma warning restore CS0067

        public int count { get { return _received.Count; } }
        public INotification this[int index] { get { return _received[index]; } }
        public string registrationId { get; private set; }
        public string oldRegistrationId { get; private set; }
        public string errorMessage { get { return string.Empty; } }
        public bool isErrorUserRecoverable { get { return false; } }

        public Coroutine RegisterForRemoteNotifications(RegisterForRemoteNotificationsCompletedHandler onComplete = null) {
            oldRegistrationId = registrationId;
            registrationId = DeviceRegistrationId;
            if (onComplete != null) onComplete(registrationId);
            return null;
        }

        public Coroutine UnregisterForRemoteNotifications(UnregisterForRemoteNotificationsCompletedHandler onComplete = null) {
            oldRegistrationId = registrationId;
            registrationId = null;
            if (onComplete != null) onComplete(true);
            return null;
        }

        public void HandleUserRecoverableError() { }
        public void ClearNotifications() { _received.Clear(); }

        public void ScheduleLocalNotification(DateTime date, string title, string message, int notificationID, string soundName) {
            if (_logs) Debug.Log("Local notification " + notificationID + " at " + date.ToString("u") + ": " + title);
        }

        public void ClearAllLocalNotifications() { }
        public void EnableLocalNotificationLogs() { _logs = true; }

        public IEnumerator<INotification> GetEnumerator() { return _received.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
