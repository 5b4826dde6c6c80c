using System;
using System.Collections.Generic;

namespace QuasaDex.Notifications.Droid.LocalNotifications
{
    /// <summary>
    /// Keeps the scheduled local notifications, so they can be cancelled, looked up and
    /// rescheduled after a reboot (alarms do not survive one).
    /// </summary>
    public interface INMLocalNotificationInfoDataService
    {
        IList<NMLocalNotification> GetScheduledNotifications();
        void AddScheduledNotification(NMLocalNotification notification);
        void RemoveScheduledNotification(Guid guid);
    }
}
