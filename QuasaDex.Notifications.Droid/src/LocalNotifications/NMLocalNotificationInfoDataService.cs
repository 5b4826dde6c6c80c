/*
 * Persists the scheduled local notifications as one JSON array under a single user-preferences
 * key. Every change reads the whole list, filters or appends, and writes it back. All of this runs
 * under one lock, so concurrent adds and removes do not drop each other's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using QuasaDex.Data.Core.UserPreferences;

namespace QuasaDex.Notifications.Droid.LocalNotifications
{
    /// <summary>
    /// Stores the scheduled notifications as one JSON list in the user preferences.
    /// </summary>
    public class NMLocalNotificationInfoDataService : INMLocalNotificationInfoDataService
    {
        private const string PreferencesScheduledNotificationKey = "QuasaDexLocalNotifications";
        private readonly INMUserPreferencesService _userPreferencesService;
        /// <summary>
        /// Guards the read-modify-write; C# locks are re-entrant, so Add and Remove can call
        /// GetScheduledNotifications while holding it.
        /// </summary>
        private readonly object _lock = new object();

        public NMLocalNotificationInfoDataService(INMUserPreferencesService userPreferencesService)
        {
            _userPreferencesService = userPreferencesService;
        }

        public IList<NMLocalNotification> GetScheduledNotifications()
        {
            lock (_lock)
            {
                var json = _userPreferencesService.GetString(PreferencesScheduledNotificationKey);
                // Nothing stored yet gives an empty list rather than null.
                if (string.IsNullOrEmpty(json))
                    return new List<NMLocalNotification>();

                return JsonConvert.DeserializeObject<List<NMLocalNotification>>(json);
            }
        }

        public void AddScheduledNotification(NMLocalNotification notification)
        {
            lock (_lock)
            {
                // An entry with the same guid is replaced.
                var notifications = GetScheduledNotifications().Where(n => n.Guid != notification.Guid).ToList();
                // The new entry goes to the end, so the stored order follows the last add of each
                // guid.
                notifications.Add(notification);
                Save(notifications);
            }
        }

        public void RemoveScheduledNotification(Guid guid)
        {
            lock (_lock)
            {
                // Removing a guid that is not stored rewrites the same list.
                Save(GetScheduledNotifications().Where(n => n.Guid != guid).ToList());
            }
        }

        private void Save(IList<NMLocalNotification> notifications)
        {
            _userPreferencesService.PutString(PreferencesScheduledNotificationKey, JsonConvert.SerializeObject(notifications));
        }
    }
}
