/*
 * Keeps a stored list of scheduled local notifications and gives each entry an AlarmManager alarm.
 * Scheduling stores the entry and then sets its alarm. Cancelling by Guid cancels the alarm and
 * then removes the entry, and cancelling by user info does the same for each match. Set and Cancel
 * both get their pending intent from CreatePendingIntent, which builds it from the same
 * notification fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using MvvmCross.Platform.Droid;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Core.LocalNotifications;

namespace QuasaDex.Notifications.Droid.LocalNotifications
{
    /// <summary>
    /// Schedules local notifications as alarms that broadcast the show intent of
    /// NMNotificationHelper at the given time; the schedule is kept in the info data service.
    /// </summary>
    public class NMLocalNotificationService : INMLocalNotificationService
    {
        private readonly INMLocalNotificationInfoDataService _infoDataService;
        private readonly IMvxAndroidGlobals _androidGlobals;

        public NMLocalNotificationService(INMLocalNotificationInfoDataService infoDataService, IMvxAndroidGlobals androidGlobals)
        {
            _infoDataService = infoDataService;
            _androidGlobals = androidGlobals;
        }

        private Context Context => _androidGlobals.ApplicationContext;

        public bool LocalNotificationsEnabled => NotificationManagerCompat.From(Context).AreNotificationsEnabled();

        /// <summary>
        /// Android asks no permission for notifications; the answer is whether the user left them on.
        /// </summary>
        public Task<bool> RegisterForLocalNotifications()
        {
            // Nothing is shown to the user here; the task is already complete and holds the
            // current state of the app's notification switch.
            return Task.FromResult(LocalNotificationsEnabled);
        }

        public Guid ScheduleLocalNotification(DateTime dateTime, string title, IDictionary<string, string> userInfo = null)
        {
            return ScheduleActionableLocalNotification(dateTime, title, null, userInfo);
        }

        public Guid ScheduleActionableLocalNotification(DateTime dateTime, string title, string categoryIdentifier = null, IDictionary<string, string> userInfo = null)
        {
            var notification = new NMLocalNotification
            {
                DateTime = dateTime,
                Title = title,
                CategoryIdentifier = categoryIdentifier,
                UserInfo = userInfo
            };

            // The entry is stored before its alarm is set, so RescheduleLocalNotifications, which
            // reads only the store, can set the alarm again later.
            _infoDataService.AddScheduledNotification(notification);
            SetAlarm(notification);
            // The returned Guid is the value CancelScheduledLocalNotification looks up in the
            // store and the value CreatePendingIntent hands to the helper.
            return notification.Guid;
        }

        public void CancelScheduledLocalNotification(Guid guid)
        {
            // An unknown or already cancelled Guid matches nothing, and the call then does
            // nothing.
            var notification = _infoDataService.GetScheduledNotifications().FirstOrDefault(n => n.Guid == guid);
            if (notification == null)
                return;

            // AlarmManager drops an alarm only when the pending intent given here matches the one
            // given to Set, which is why both come from CreatePendingIntent.
            AlarmManager.Cancel(CreatePendingIntent(notification));
            _infoDataService.RemoveScheduledNotification(guid);
        }

        public void CancelScheduledLocalNotification(string key, string value = null)
        {
            // The matches are a list taken before the loop, so removing entries from the store
            // while cancelling does not change what is being enumerated.
            foreach (var notification in FindNotificationsWithUserInfo(key, value))
                CancelScheduledLocalNotification(notification.Guid);
        }

        public bool ExistsNotificationWithUserInfo(string key, string value = null)
        {
            return FindNotificationsWithUserInfo(key, value).Any();
        }

        public void RemoveNotificationsFromNotificationCenter()
        {
            var notificationManager = (NotificationManager)Context.GetSystemService(Context.NotificationService);
            // Clears only notifications already on screen; scheduled alarms and stored entries
            // stay, so they still fire later.
            notificationManager.CancelAll();
        }

        /// <summary>
        /// Sets the alarms of every stored notification again; one whose time has passed fires at
        /// once.
        /// </summary>
        public void RescheduleLocalNotifications()
        {
            // An alarm set with a matching pending intent replaces the earlier one, so calling
            // this again does not double the alarms.
            foreach (var notification in _infoDataService.GetScheduledNotifications())
                SetAlarm(notification);
        }

        private AlarmManager AlarmManager => (AlarmManager)Context.GetSystemService(Context.AlarmService);

        /// <summary>
        /// Entries without user info never match. With key "id", a null value matches both
        /// {"id":"7"} and {"id":"8"}, while value "7" matches only the first.
        /// </summary>
        private IEnumerable<NMLocalNotification> FindNotificationsWithUserInfo(string key, string value)
        {
            // A null value matches any value of the key.
            return _infoDataService.GetScheduledNotifications()
                .Where(n => n.UserInfo != null && n.UserInfo.TryGetValue(key, out var v) && (value == null || v == value))
                .ToList();
        }

        private void SetAlarm(NMLocalNotification notification)
        {
            // A DateTime of kind Local or Unspecified is read as local time; the UTC result
            // becomes milliseconds since the Unix epoch, so one second after the epoch gives 1000.
            var triggerAtMillis = new DateTimeOffset(notification.DateTime.ToUniversalTime()).ToUnixTimeMilliseconds();
            // RtcWakeup wakes the device at that wall-clock time; Set lets the system batch
            // alarms, so delivery may come somewhat late.
            AlarmManager.Set(AlarmType.RtcWakeup, triggerAtMillis, CreatePendingIntent(notification));
        }

        private PendingIntent CreatePendingIntent(NMLocalNotification notification)
        {
            return NMNotificationHelper.CreateShowNotificationPendingIntent(Context, notification.Guid, notification.Title,
                notification.CategoryIdentifier, NMNotificationType.Local, notification.UserInfo);
        }
    }
}
