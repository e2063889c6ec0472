/*
 * Keeps the player's push-notification setting in step with the Notifications plugin and the
 * NotificationSubscription service. Turning the setting on first gets a registration id for the
 * device, then subscribes it to Announcements and Personal messages. Turning it off removes both
 * subscriptions and clears scheduled local notifications. Both paths are asynchronous callback
 * chains that end by saving the outcome to SaveGame local settings and raising
 * OnNotificationEnabledStateChanged, while OnNotificationWorkingStateChanged reports IsCommitting
 * as registration or a commit starts and ends. Init must run first; before it, setting
 * NotificationsEnabled only re-raises the current value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Seltalio.Common;
using Seltalio.Common.Backend.Notifications;
using Seltalio.Common.IO;
using Seltalio.Common.Plugins.Notifications;

using UnityEngine;
using Debug = UnityEngine.Debug;

public class NotificationsManager
{
    public const string NOTIFICATION_SOUND = "notification_sound.wav";
    /// <summary>
    /// 24 * 60 * 60 = 86400; Init hands this value to
    /// NotificationSubscription.minimumResendInterval.
    /// </summary>
    public const int MIN_RESEND_INTERVAL = 24 * 60 * 60;

    /// <summary>
    /// True only while a registration id request to the plugin is pending; IsCommitting reads it.
    /// </summary>
    private bool _isWorkingOnRegistration;

    /// <summary>
    /// Alert texts collected by OnNotificationReceived, appended in arrival order; nothing in this
    /// class removes them.
    /// </summary>
    private readonly List<string> _notifications = new List<string>();

    private IServerAdapter _serverAdapter;
    /// <summary>
    /// Makes Init run only once, and turns the NotificationsEnabled setter into a no-op until Init
    /// has run.
    /// </summary>
    private bool _initCalled = false;

    public NotificationsManager()
    { }

    /// <summary>
    /// Raised with the current IsCommitting value when registration or a subscription commit starts
    /// or finishes.
    /// </summary>
    public event Action<bool> OnNotificationWorkingStateChanged;

    /// <summary>
    /// Raised with the stored NotificationsEnabled value once a change request settles, including
    /// requests that were refused or failed.
    /// </summary>
    public event Action<bool> OnNotificationEnabledStateChanged;

    public System.Collections.ObjectModel.ReadOnlyCollection<string> notifications
    {
        // AsReadOnly wraps the live list, so the view also shows alerts added later.
        get { return _notifications.AsReadOnly(); }
    }

    public bool IsRegistered
    {
        // The device counts as registered only once the plugin exists and has returned a non-empty
        // registration id.
        get { return Notifications.instance != null && !(string.IsNullOrEmpty(Notifications.instance.registrationId)); }
    }

    public bool IsSubscribed
    {
        // Requires both notification types; a partial subscription reads as false.
        get { return NotificationSubscription.IsSubscribedTo(NotificationTypes.Announcements) && NotificationSubscription.IsSubscribedTo(NotificationTypes.Personal); }
    }

    public bool NotificationsEnabled
    {
        get
        {
            // Reads the persisted flag, not the server state, so it can differ from IsSubscribed
            // while a request is in flight.
            return SaveGame.instance.LocalSettings.notificationsEnabled;
        }
        set
        {
            // Before Init, during registration or a commit, or when the value would not change,
            // the request is dropped and listeners get the unchanged stored value, which lets a
            // bound toggle snap back.
            if (!_initCalled || IsCommitting || NotificationsEnabled == value)
            {
                CallOnNotificationEnabledStateChanged();
                return;
            }
            if (value)
            {
                // The saved flag becomes whatever the register-then-subscribe chain reports, so a
                // failure leaves it false.
                RegisterAndSubscribe(enabled =>
                    {
                        SaveNotificationsEnabled(enabled);
                        CallOnNotificationEnabledStateChanged();
                    });
            }
            else
            {
                // On a confirmed unsubscribe, local notifications are cleared and false is saved;
                // on failure true is saved, so the setting stays on.
                MassPushUnSubscribe(success =>
                    {
                        if (success)
                        {
                            ClearLocalNotifications();
                        }
                        SaveNotificationsEnabled(!success);
                        CallOnNotificationEnabledStateChanged();
                    });
            }
        }
    }

    public bool IsCommitting
    {
        // Busy if either the local registration request or the subscription service's own commit
        // is running.
        get { return _isWorkingOnRegistration || NotificationSubscription.commitInProcess; }
    }

    public string RegistrationId
    {
        // Null when the plugin has not been created yet.
        get { return Notifications.instance != null ? Notifications.instance.registrationId : null; }
    }

    public void Init(IServerAdapter serverAdapter)
    {
        // Repeated calls keep the first server adapter.
        if (_initCalled)
        {
            return;
        }
        _initCalled = true;
        _serverAdapter = serverAdapter;
        // serverAdapter is dereferenced here, so it must not be null.
        NotificationSubscription.Init(_serverAdapter.GetNotificationSubscriptionServer());
        NotificationSubscription.minimumResendInterval = MIN_RESEND_INTERVAL;
        // If the saved setting is already on, registration and subscription are redone at start-up
        // and the outcome is saved.
        if (NotificationsEnabled)
        {
            RegisterAndSubscribe(enabled =>
                {
                    SaveNotificationsEnabled(enabled);
                    CallOnNotificationEnabledStateChanged();
                });
        }
    }

    /// <summary>
    /// Runs registration first and subscribes only if it succeeded; done receives the subscribe
    /// result, or false if registration failed.
    /// </summary>
    private void RegisterAndSubscribe(Action<bool> done = null)
    {
        RegisterForRemoteNotifications(success =>
            {
                if (success)
                {
                    MassPushSubscribe(done);
                }
                else
                {
                    done.SafeInvoke(false);
                }
            });
    }



    /// <summary>
    /// Creates the plugin on first use and attaches OnNotificationReceived to that new instance,
    /// then requests a registration id only when none is held yet. done gets true for an existing
    /// or newly returned non-empty id, and false otherwise.
    /// </summary>
    private void RegisterForRemoteNotifications(Action<bool> done = null)
    {
        if (Notifications.instance == null)
        {
            Notifications.Init(true);
            if (Notifications.instance != null)
            {
                Notifications.instance.notificationReceived += OnNotificationReceived;
            }
            else
            {
                // LogError is compiled only when ENABLE_ERROR_LOGS is defined; without it this
                // call is removed.
                LogError("RegisterForRemoteNotifications");
            }
        }

        if (Notifications.instance != null)
        {
            if (string.IsNullOrEmpty(Notifications.instance.registrationId))
            {
                // Set before the request and cleared in its callback, so IsCommitting is true for
                // the first working-state event and false for the second.
                _isWorkingOnRegistration = true;
                CallOnNotificationWorkingStateChanged();
                Notifications.instance.RegisterForRemoteNotifications(id =>
                    {
                        _isWorkingOnRegistration = false;
                        CallOnNotificationWorkingStateChanged();
                        done.SafeInvoke(!string.IsNullOrEmpty(id));
                    });
            }
            else
            {
                done.SafeInvoke(true);
            }
        }
        else
        {
            done.SafeInvoke(false);
        }
    }

    /// <summary>
    /// Refuses while another commit runs or when there is no registration id. Otherwise it queues
    /// both types, sets the token, commits, and waits for the commit to finish; the result is
    /// judged by the Announcements subscription alone.
    /// </summary>
    private void MassPushSubscribe(Action<bool> done)
    {
        if (NotificationSubscription.commitInProcess)
        {
            done.SafeInvoke(false);
            return;
        }

        string registrationId = RegistrationId;
        if (string.IsNullOrEmpty(registrationId))
        {
            done.SafeInvoke(false);
            return;
        }

        NotificationSubscription.AddSubscription(NotificationTypes.Announcements);
        NotificationSubscription.AddSubscription(NotificationTypes.Personal);
        NotificationSubscription.SetToken(registrationId);
        // A Commit that throws counts as failure, and no wait is started.
        if (CallNotificationSubscriptionCommit())
        {
			// Raised after Commit so listeners see the commit in progress.
			CallOnNotificationWorkingStateChanged();
            StartCheckNotificationSubscriptionWorkingState(() =>
                {
                    // done runs before the second working-state event, so the enabled state is
                    // saved before listeners hear that work has stopped.
                    done.SafeInvoke(NotificationSubscription.IsSubscribedTo(NotificationTypes.Announcements));
					CallOnNotificationWorkingStateChanged();
                });
        }
        else
        {
            done.SafeInvoke(false);
        }
    }

    /// <summary>
    /// Same steps as MassPushSubscribe without the token: success means Announcements is no longer
    /// subscribed once the commit finishes.
    /// </summary>
    private void MassPushUnSubscribe(Action<bool> done = null)
    {
        if (NotificationSubscription.commitInProcess)
        {
            done.SafeInvoke(false);
            return;
        }
        NotificationSubscription.RemoveSubscription(NotificationTypes.Announcements);
        NotificationSubscription.RemoveSubscription(NotificationTypes.Personal);
        if (CallNotificationSubscriptionCommit())
        {
			CallOnNotificationWorkingStateChanged();
            StartCheckNotificationSubscriptionWorkingState(() =>
                {
                    done.SafeInvoke(!NotificationSubscription.IsSubscribedTo(NotificationTypes.Announcements));
					CallOnNotificationWorkingStateChanged();
                });
        }
        else
        {
            done.SafeInvoke(false);
        }
    }

    public void ScheduleLocalNotification(
        DateTime time,
        string title,
        string message,
        int id)
    {
        // Dropped silently unless the device is registered and the setting is on.
        if (IsRegistered && NotificationsEnabled)
        {
            // Every local notification uses NOTIFICATION_SOUND.
            Notifications.instance.ScheduleLocalNotification(time, title, message, id, NOTIFICATION_SOUND);
        }
    }

    public void ClearLocalNotifications()
    {
        // Nothing to clear if the plugin was never created.
        if (Notifications.instance != null)
        {
            Notifications.instance.ClearAllLocalNotifications();
        }
    }

    /// <summary>
    /// Turns an exception from Commit into false; the exception itself is discarded.
    /// </summary>
    private bool CallNotificationSubscriptionCommit()
    {
        try
        {
			NotificationSubscription.Commit();
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Writes and saves local settings only when the value changes, and returns whether it did.
    /// </summary>
    private bool SaveNotificationsEnabled(bool enabled)
    {
        if (NotificationsEnabled != enabled)
        {
            SaveGame.instance.LocalSettings.notificationsEnabled = enabled;
            SaveGame.instance.Save(SaveGame.instance.LocalSettings);
            return true;
        }
        return false;
    }

    private void StartCheckNotificationSubscriptionWorkingState(Action done)
    {
        // The wait runs as a coroutine through CoroutineUtil, since NotificationsManager has no
        // StartCoroutine of its own.
        CoroutineUtil.StartCoroutine(CheckNotificationSubscriptionWorkingState(done));
    }

    private void CallOnNotificationWorkingStateChanged()
    {
        if (OnNotificationWorkingStateChanged != null)
        {
            OnNotificationWorkingStateChanged(IsCommitting);
        }
    }

    private void CallOnNotificationEnabledStateChanged()
    {
        if (OnNotificationEnabledStateChanged != null)
        {
            OnNotificationEnabledStateChanged(NotificationsEnabled);
        }
    }

    private System.Collections.IEnumerator CheckNotificationSubscriptionWorkingState(Action done)
    {
        // Polls once per frame; yield return null resumes on the next frame.
        while (NotificationSubscription.commitInProcess)
        {
            yield return null;
        }
        // If the commit has already finished, done runs on the coroutine's first step.
        done.SafeInvoke();
    }

    /// <summary>
    /// Copies the alert text of each pending plugin notification, then clears the plugin's list so
    /// the same notifications are not copied again.
    /// </summary>
    private void OnNotificationReceived()
    {
        INotifications notifications = Notifications.instance;
        foreach (var notification in notifications)
        {
            _notifications.Add(notification.alert);
        }
        notifications.ClearNotifications();
    }

    /// <summary>
    /// Conditional removes calls to these helpers unless the named symbol is defined, and then the
    /// arguments are not evaluated either.
    /// </summary>
    [Conditional("ENABLE_ERROR_LOGS")]
    private static void LogError(string msg, UnityEngine.Object context = null)
    {
        Debug.LogError(msg, context);
    }

    [Conditional("ENABLE_ERROR_LOGS")]
    private static void LogWarning(string msg, UnityEngine.Object context = null)
    {
        Debug.LogWarning(msg, context);
    }

    [Conditional("ENABLE_NOTIFICATIONS_LOGS")]
    private static void Log(string msg, UnityEngine.Object context = null)
    {
        Debug.Log(msg, context);
    }

    #region DummyServerClass

    /// <summary>
    /// Completes every request at once with success and an empty string, returns no coroutine, and
    /// sends the token nowhere.
    /// </summary>
    public class DummyNotificationSubscriptionServer : INotificationSubscriptionServer
    {
        #region INotificationSubscriptionServer Members

        public UnityEngine.Coroutine SetSubscription(string token, NotificationTypes notificationTypes, NotificationSubscriptionCompleteHandler completeHandler)
        {
            if (completeHandler != null)
            {
                completeHandler(true, string.Empty);
            }
            return null;
        }

        #endregion
    }

    #endregion
}
