/*
 * Schedules local notifications around app suspension. Each pause or quit cancels, then re-queues
 * the inspector-listed notifications plus any a subclass adds; each resume and the first Start
 * cancel them. Before queuing, a notification's fire time can be moved to the next entry in a
 * sorted list of preferred hours of the day. The nested handler is the single point where
 * scheduling and cancelling go, and as shown it only writes log lines in debug builds.
 */
using System;
using UnityEngine;

public class LightGameNotificationScheduler : MonoBehaviour
{
    [SerializeField]
    bool sendNotificationsInDebugBuilds;

    [SerializeField]
    Notification[] simpleNotifications;

    [SerializeField]
    bool optimizeTimes = true;

    [SerializeField]
    int[] optimalHours24 = new[] { 8, 14, 22 };

    /// <summary> Usable when you need to schedule complex notifications. For simple ones just add the notification to the inspector list. </summary>
    protected virtual void ScheduleCustomNotifications()
    {
    }

    /// <summary>
    /// Notifications whose resolved text is null or empty are skipped with a warning instead of
    /// being queued.
    /// </summary>
    protected void ScheduleNotification(Notification notification)
    {
        if (!String.IsNullOrEmpty(notification.LocalizedMessage))
        {
            var finalNotification = optimizeTimes ? OptimizeTime(notification) : notification;
            NotificationHandler.ScheduleNotification(finalNotification);
        }
        else
        {
            Debug.LogWarning(string.Format("Notification with empty message found. Skipping Scheduling: {0}", notification.ToString()));
        }
    }

    void Awake()
    {
        // OptimizeTime relies on ascending order: it takes the first hour later than the fire time
        // and uses element 0 as the earliest hour of the next day.
        Array.Sort(optimalHours24);
    }

    void Start()
    {
        CancelAllNotifications();

        // In debug builds without the opt-in flag, the component removes itself after the initial
        // cancel, so no pause or quit handler schedules anything.
        if (Debug.isDebugBuild && !sendNotificationsInDebugBuilds)
        {
            Destroy(this);
        }
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            ScheduleAllNotifications();
        }
        else
        {
            CancelAllNotifications();
        }
    }

    void OnApplicationQuit()
    {
        ScheduleAllNotifications();
    }

    void ScheduleAllNotifications()
    {
        // Cancelling first keeps repeated pauses from stacking duplicate notifications.
        CancelAllNotifications();

        foreach (var simpleNotification in simpleNotifications)
        {
            ScheduleNotification(simpleNotification);
        }

        ScheduleCustomNotifications();
    }

    void CancelAllNotifications()
    {
        NotificationHandler.CancelAllNotifications();
    }

    Notification OptimizeTime(Notification notification)
    {
        if (optimalHours24.Length == 0)
        {
            Debug.LogWarning("Time optimization requested but no optimal times specified.", this);
            return notification;
        }

        var notificationTime = DateTime.Now.AddSeconds(notification.delayInSeconds);

        double totalHours = notificationTime.TimeOfDay.TotalHours;
        // The hour must be strictly later. With hours {8, 14, 22}, a fire time of exactly 14:00
        // moves to 22:00. A fire time of 23:30 finds no later hour, so 8 + 24 = 32 is passed and
        // the notification lands at 08:00 the next day.
        foreach (var optimalHour in optimalHours24)
        {
            if (optimalHour > totalHours)
            {
                return OptimizeToTime(notification, optimalHour);
            }
        }

        // none of optimal times was later, will use the earliest one tomorrow
        return OptimizeToTime(notification, optimalHours24[0] + 24);
    }

    Notification OptimizeToTime(Notification notification, int hour24)
    {
        var notificationTime = DateTime.Now.AddSeconds(notification.delayInSeconds);

        double totalHours = notificationTime.TimeOfDay.TotalHours;
        // Example: at 10:00 with a 3-hour delay the fire time is 13.0 hours. For hour 14 the
        // difference is 1, so the time becomes 14:00 and the new delay is 4 hours, or 14400
        // seconds, truncated to whole seconds. Minutes past the hour are dropped because the shift
        // lands exactly on the hour.
        double difference = hour24 - totalHours;

        notificationTime = notificationTime.AddHours(difference);

        var totalSeconds = (notificationTime - DateTime.Now).TotalSeconds;

        // The copy stores the already-resolved text with the key flag off, so the text is not
        // looked up a second time.
        return new Notification((int)totalSeconds, notification.LocalizedMessage, false, notification.playSound);
    }

    [Serializable]
    protected class Notification
    {
        [SerializeField]
        string message;

        public int delayInSeconds;
        public bool messageIsLocalizationKey;
        public bool playSound;

        public Notification(int delayInSeconds, string message, bool messageIsLocalizationKey, bool playSound)
        {
            this.delayInSeconds = delayInSeconds;
            this.message = message;
            this.messageIsLocalizationKey = messageIsLocalizationKey;
            this.playSound = playSound;
        }

        /// <summary>
        /// Resolves message through Localization when the flag marks it as a key; otherwise returns
        /// it as is.
        /// </summary>
        public string LocalizedMessage
        {
            get { return messageIsLocalizationKey ? Localization.Get(message) : message; }
        }

        public override string ToString()
        {
            return string.Format("[Notification]\n" +
                   "delayInSeconds: {0:N0}\n" +
                   "playSound: {1}\n" +
                   "messageIsKey: {2}\n" +
                   "message: {3}\n" +
                   "LocalizedMessage: {4}", delayInSeconds, playSound, messageIsLocalizationKey, message, LocalizedMessage);
        }
    }

    static class NotificationHandler
    {
        public static void CancelAllNotifications()
        {
            CancelAllNotificationsOnPlatform();
        }

        public static void ScheduleNotification(Notification notification)
        {
            ScheduleNotificationOnPlatform(notification);
        }

        static void CancelAllNotificationsOnPlatform()
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("All notifications cancelled");
            }
        }

        static void ScheduleNotificationOnPlatform(Notification notification)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("Notification scheduled: " + notification.ToString());
            }
        }
    }
}
