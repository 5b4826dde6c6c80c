/*
 * Contract for scheduling, cancelling and querying local notifications; each scheduled
 * notification gets a Guid and may carry string user info for later lookup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuasaDex.Notifications.Core.LocalNotifications
{
    public interface INMLocalNotificationService
    {
        Boolean LocalNotificationsEnabled { get; }
        Task<Boolean> RegisterForLocalNotifications();

        Guid ScheduleLocalNotification(DateTime dateTime, String title, IDictionary<string, string> userInfo = null);
        Guid ScheduleActionableLocalNotification(DateTime dateTime, String title, String categoryIdentifier = null, IDictionary<string, string> userInfo = null);

        void CancelScheduledLocalNotification(Guid guid);
        /// <summary>
        /// Cancels by a user-info key, with an optional value, rather than by the Guid returned at
        /// scheduling.
        /// </summary>
        void CancelScheduledLocalNotification(string key, string value = null);
    
        bool ExistsNotificationWithUserInfo(string key, string value = null);
        void RemoveNotificationsFromNotificationCenter();
    }
}
